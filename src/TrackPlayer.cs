using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NAudio.Wave; //NuGet Package

internal sealed class TrackPlayer : SoundPlayer {
 SoundBuffer buffer;
 string currentTrack;
 /// <summary>
 /// Joins one WAV clip per space-separated word and plays it; returns false on unknown device, join
 /// failure, or playback already active.
 /// </summary>
 protected override bool PlayTrack(string deviceName, int number, string folder, string words) {
 base.PlayTrack(deviceName,number,folder,words);
 // A new phrase stops and lets go of the running playback at once; its stop handler disposes it.
 if(words!=currentTrack && waveOut!=null) {waveOut.Stop(); waveOut=null;}
 System.Nullable<int> device=SoundPlayer.FindDevice(deviceName);
 if(!device.HasValue) return false;
 try {
 int value = device.Value;
 deviceNumber = value;
 string[] trackNames = words.Split(' ');
 List<string> files = new List<string>();
 string[] array = trackNames;
 foreach (string text in array) {
 files.Add(Path.Combine(folder, text + StringDecoder.LookupString(749355305)));
 }
 // The joined sound is rebuilt only when the phrase changes; a repeat reuses the held buffer.
 if (words != currentTrack) {
 try {
 SoundBuffer joined = new SoundBuffer(new System.IO.MemoryStream());
 ConcatenateWaveFiles(joined, files);
 currentTrack = words;
 if (buffer != null) {
 buffer.Release();
 buffer = null;
 }
 // The old buffer is released only after the new join succeeded, so a failure keeps the previous
 // sound.
 buffer = joined;
 } catch (System.Exception) {
 return false;
 }
 }
 if (waveOut != null) {
 return false;
 }
 // A buffer read past its start was played before, so wait before replaying.
 if (buffer.Position > 1000L) {
 System.Threading.Thread.Sleep(5000);
 }
 buffer.Position = 0L;
 waveOut = new NAudio.Wave.WaveOutEvent();
 waveOut.DeviceNumber = deviceNumber;
 waveOut.PlaybackStopped += new System.EventHandler<NAudio.Wave.StoppedEventArgs>(OnPlaybackStopped);
 NAudio.Wave.SampleProviders.SampleChannel reader = new NAudio.Wave.SampleProviders.SampleChannel(new NAudio.Wave.WaveFileReader(buffer));
 reader.Volume = volume;
 waveOut.Init(reader);
 waveOut.Play();
 return true;
 } catch (System.Exception) {
 return false;
 }
 }
 protected override void StopPlayback () {
 try {
 if (waveOut != null && waveOut.PlaybackState != NAudio.Wave.PlaybackState.Stopped) waveOut.Stop();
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
 /// <summary>
 /// Every clip must share the first clip's wave format, or the join throws.
 /// </summary>
 static void ConcatenateWaveFiles(Stream output, IEnumerable<string> files) {
 byte[] array = new byte[1024];
 NAudio.Wave.WaveFileWriter waveFileWriter = null;
 try {
 using (IEnumerator<string> enumerator = files.GetEnumerator()) {
 while (enumerator.MoveNext()) {
 using (NAudio.Wave.WaveFileReader waveFileReader = new NAudio.Wave.WaveFileReader(enumerator.Current)) {
 if (waveFileWriter == null) {
 waveFileWriter = new NAudio.Wave.WaveFileWriter(output, waveFileReader.WaveFormat);
 } else if (!waveFileReader.WaveFormat.Equals(waveFileWriter.WaveFormat)) {
 throw new System.InvalidOperationException(StringDecoder.LookupString(749355314));
 }
 int num;
 while ((num = waveFileReader.Read(array, 0, array.Length)) > 0) {
 waveFileWriter.Write(array, 0, num);
 }
 }
 }
 }
 } finally {
 // Disposing the writer finalizes the header sizes for the joined data.
 if (waveFileWriter != null) {
 waveFileWriter.Dispose();
 }
 }
 }
 void OnPlaybackStopped(object sender, EventArgs e) {
 ((NAudio.Wave.WaveOutEvent)sender).Dispose();
 if (waveOut == sender) waveOut = null;
 }
}
