/*
 * Writes a temporary folder of short silent WAV clips and uses it to test both players.
 * WaveOutPlayer must finish a clip within ten seconds. TrackPlayer must accept a phrase of words
 * with the same format, let a new phrase replace a playing one, and refuse an unknown device, a
 * missing clip or mixed formats. The file also checks FNV-1a hash values.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NAudio.Wave;
using Xunit;

public class SoundTests
{
 const string Device = "Stand-in device";
 // A folder of word clips: "one" and "two" share a format, "odd" has another.
 static string WriteClips() {
 string folder = Directory.CreateTempSubdirectory().FullName;
 WriteClip(Path.Combine(folder, "one"), new WaveFormat(8000, 16, 1));
 WriteClip(Path.Combine(folder, "two"), new WaveFormat(8000, 16, 1));
 WriteClip(Path.Combine(folder, "odd"), new WaveFormat(11025, 8, 1));
 return folder;
 }
 static void WriteClip(string path, WaveFormat format) {
 // AverageBytesPerSecond / 10 bytes is 0.1 s of silence: 1600 bytes at 8000 Hz 16-bit mono, and
 // 1102 at 11025 Hz 8-bit mono, since integer division drops the fraction.
 using (WaveFileWriter writer = new WaveFileWriter(path, format)) writer.Write(new byte[format.AverageBytesPerSecond / 10], 0, format.AverageBytesPerSecond / 10);
 }

 [Fact]
 public async Task WaveOutPlayerPlaysToTheEnd() {
 string folder = WriteClips();
 using (WaveOutPlayer player = new WaveOutPlayer()) {
 player.SetSource(new WaveFileReader(Path.Combine(folder, "one")));
 // WaitAsync throws a TimeoutException after ten seconds, so the test fails if playback never
 // ends.
 await Task.Run(player.PlayAndWait).WaitAsync(TimeSpan.FromSeconds(10));
 }
 }

 [Fact]
 public void TrackPlayerPlaysAPhrase() {
 string folder = WriteClips();
 using (SoundPlayer player = new TrackPlayer()) {
 Assert.True(player.Play(Device, 0, folder, "one two"));
 // A new phrase replaces the one still playing.
 Assert.True(player.Play(Device, 0, folder, "two one"));
 }
 }

 [Fact]
 public void TrackPlayerRefusesUnknownDeviceMissingClipAndUnlikeFormats() {
 string folder = WriteClips();
 using (SoundPlayer player = new TrackPlayer()) {
 Assert.False(player.Play("No such device", 0, folder, "one two"));
 Assert.False(player.Play(Device, 0, folder, "one three"));
 // "odd" differs from "one" in both sample rate and bit depth.
 Assert.False(player.Play(Device, 0, folder, "one odd"));
 }
 }

 [Fact]
 public void Fnv1aHashes() {
 Assert.Equal(2166136261u, Fnv1aHash.ComputeHash(""));
 Assert.Equal(0xE40C292Cu, Fnv1aHash.ComputeHash("a"));
 Assert.Equal(0xBF9CF968u, Fnv1aHash.ComputeHash("foobar"));
 // null is expected to hash to 0 instead of throwing.
 Assert.Equal(0u, Fnv1aHash.ComputeHash(null));
 }
}
