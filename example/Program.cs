/*
 * Runs three jobs from the command line, one after another. It prints the CRC-32 and byte count of
 * one file, read through ChecksumStream. It prints the names ImageInspector lists from an image
 * file. It then plays a phrase of word clips through TrackPlayer on the named device and waits for
 * the sound to end.
 */
using System;
using System.IO;
using System.Threading;
using NAudio.Wave;

// Usage: FILE IMAGE DEVICE FOLDER "WORDS"
ChecksumStream stream = new ChecksumStream( File.OpenRead( args[ 0 ] ), false );
// Copying into Stream.Null reads the whole file and discards the bytes, so the checksum covers
// every byte.
stream.CopyTo( Stream.Null );
stream.Close();
Console.WriteLine( $"{args[ 0 ]}: CRC-32 {stream.GetChecksum():X8}, {stream.GetTotalBytes()} bytes" );

ImageInspector inspector = new ImageInspector( new FileInfo( args[ 1 ] ) );
inspector.Load();
Console.WriteLine( $"{args[ 1 ]}: {string.Join( ", ", inspector.GetNames() )}" );

using( SoundPlayer player = new TrackPlayer() )
{
    bool played = player.Play( args[ 2 ], 0, args[ 3 ], args[ 4 ] );
    Console.WriteLine( $"\"{args[ 4 ]}\" on {args[ 2 ]}: {( played ? "played" : "not played" )}" );

    // Play returns at once, and Dispose stops the sound: wait for the clips' length first.
    if( played )
    {
        // Starts at one second, which is added on top of the clips' summed length; for example,
        // two 0.1-second clips give a 1.2-second sleep.
        TimeSpan length = TimeSpan.FromSeconds( 1 );
        foreach( string word in args[ 4 ].Split( ' ' ) )
        {
            // Each word is used as the clip's file name just as written, with no extension added.
            using( WaveFileReader clip = new WaveFileReader( Path.Combine( args[ 3 ], word ) ) )
            {
                length += clip.TotalTime;
            }
        }
        Thread.Sleep( length );
    }
}
