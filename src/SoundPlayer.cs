/*
 * Base class for players. Its public Play, Stop and Dispose methods forward to abstract methods
 * that a subclass implements, and Dispose passes true to ReleaseResources. FindDevice walks the
 * winmm wave-out devices by index and returns the first one whose product name equals the given
 * name.
 */
using System;
using System.Runtime.InteropServices;
using NAudio.Wave; //NuGet Package

internal abstract class SoundPlayer : IDisposable {
 protected WaveOutEvent waveOut;
 protected int deviceNumber;
 protected float volume=1f;
 protected bool disposed;
 [DllImport("winmm.dll")] static extern int waveOutGetNumDevs();
 [DllImport("winmm.dll",CharSet=CharSet.Auto)] static extern int waveOutGetDevCaps(IntPtr deviceID,out WaveOutCapabilities waveOutCaps,int waveOutCapsSize);
 public bool Play(string deviceName,int number,string folder,string words)
 {return PlayTrack(deviceName,number,folder,words);}
 public void Stop()
 {StopPlayback();}
 public void Dispose()
 {ReleaseResources(true);}
 protected abstract bool PlayTrack(string deviceName,int number,string folder,string words);
 protected abstract void StopPlayback();
 protected abstract void ReleaseResources(bool disposing);
 // The wave-out device number whose product name is deviceName, or null.
 protected static int? FindDevice(string deviceName) {
 for(int i=0;i<waveOutGetNumDevs();i++) {
 WaveOutCapabilities caps;
 waveOutGetDevCaps((IntPtr)i,out caps,Marshal.SizeOf<WaveOutCapabilities>());
 // String == compares ordinally and is case-sensitive, so the device name must match exactly.
 if(caps.ProductName==deviceName) return i;
 }
 return null;
 }
}
