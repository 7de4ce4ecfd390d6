/*
 * Plays a phrase by joining one wave file per space-separated word into an in-memory buffer and
 * playing it on a named device. The buffer is rebuilt only when the phrase changes, so a repeat
 * replays the cached audio from the start. OnPlaybackStopped disposes the finished output and
 * clears waveOut, which PlayTrack checks before starting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NAudio.Wave; //NuGet Package
using NAudio.Wave.SampleProviders;

internal sealed class TrackPlayer : SoundPlayer {
 SoundBuffer buffer;
 string currentTrack;
 protected override bool PlayTrack(string deviceName, int number, string folder, string words) {
 // A new phrase stops and lets go of the running playback at once; its stop handler disposes it.
 if(words!=currentTrack && waveOut!=null) {waveOut.Stop(); waveOut=null;}
 int? device=FindDevice(deviceName);
 if(!device.HasValue) return false;
 try {
 deviceNumber = device.Value;
 string[] trackNames = words.Split(' ');
 List<string> files = new List<string>();
 foreach (string word in trackNames) {
 files.Add(Path.Combine(folder, word + StringDecoder.LookupString(749355305)));
 }
 // The new buffer replaces the old one only after joining succeeds, so a failure keeps the
 // previous buffer and currentTrack.
 if (words != currentTrack) {
 try {
 SoundBuffer joined = new SoundBuffer(new MemoryStream());
 ConcatenateWaveFiles(joined, files);
 currentTrack = words;
 if (buffer != null) {
 buffer.Release();
 buffer = null;
 }
 buffer = joined;
 } catch (Exception) {
 return false;
 }
 }
 // Same phrase still playing: decline rather than open a second output.
 if (waveOut != null) {
 return false;
 }
 // A position past 1000 bytes means this buffer was read before, so the replay waits five seconds.
 if (buffer.Position > 1000L) {
 Thread.Sleep(5000);
 }
 buffer.Position = 0L;
 waveOut = new WaveOutEvent();
 waveOut.DeviceNumber = deviceNumber;
 waveOut.PlaybackStopped += OnPlaybackStopped;
 SampleChannel reader = new SampleChannel(new WaveFileReader(buffer));
 reader.Volume = volume;
 waveOut.Init(reader);
 waveOut.Play();
 return true;
 } catch (Exception) {
 return false;
 }
 }
 protected override void StopPlayback () {
 try {
 if (waveOut != null && waveOut.PlaybackState != PlaybackState.Stopped) waveOut.Stop();
 }catch(ObjectDisposedException) {
 waveOut=null;
 }
 }
 protected override void ReleaseResources(bool disposing) {
 if (!disposed) {
 if (waveOut != null) waveOut.Stop();
 if (buffer != null) {
 buffer.Release();
 buffer = null;
 }
 disposed = true;
 }
 }
 static void ConcatenateWaveFiles(Stream output, IEnumerable<string> files) {
 byte[] chunk = new byte[1024];
 WaveFileWriter waveFileWriter = null;
 try {
 foreach (string file in files) {
 using (WaveFileReader waveFileReader = new WaveFileReader(file)) {
 // The first file fixes the output format, and any later file whose format differs aborts the
 // join.
 if (waveFileWriter == null) {
 waveFileWriter = new WaveFileWriter(output, waveFileReader.WaveFormat);
 } else if (!waveFileReader.WaveFormat.Equals(waveFileWriter.WaveFormat)) {
 throw new InvalidOperationException(StringDecoder.LookupString(749355314));
 }
 int read;
 while ((read = waveFileReader.Read(chunk, 0, chunk.Length)) > 0) {
 waveFileWriter.Write(chunk, 0, read);
 }
 }
 }
 } finally {
 if (waveFileWriter != null) {
 waveFileWriter.Dispose();
 }
 }
 }
 void OnPlaybackStopped(object sender, EventArgs e) {
 ((WaveOutEvent)sender).Dispose();
 // Cleared only if this is still the current output, since a newer one may already have replaced
 // it.
 if (waveOut == sender) waveOut = null;
 }
}
