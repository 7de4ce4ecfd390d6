/*
 * Holds the settings for an extraction run in one mutable object: a DotNetZip ZipFile, display
 * strings, target and temporary directories, a command string, flags and the action for files that
 * already exist. Every accessor is a plain get or set pair. Nothing is validated, so the settings
 * can be set in any order and null is accepted everywhere. Unset values stay at their field
 * defaults.
 */
using System;
using Archive = Ionic.Zip.ZipFile;

public sealed class ExtractorOptions
{
    public Archive GetArchive()
    {
        return ( this.archive );
    }

    /// <summary>
    /// The reference is stored as given, so this object and the caller share the same ZipFile
    /// instance.
    /// </summary>
    public void SetArchive( Archive archive )
    {
        this.archive = archive;
    }

    public string GetTitle()
    {
        return ( this.title );
    }

    public void SetTitle( string Title )
    {
        this.title = Title;
    }

    public string GetProductName()
    {
        return ( this.productName );
    }

    public void SetProductName( string ProductName )
    {
        this.productName = ProductName;
    }

    public string GetDescription()
    {
        return ( this.description );
    }

    public void SetDescription( string Description )
    {
        this.description = Description;
    }

    public bool GetAutoRun()
    {
        return this.autoRun;
    }

    /// <summary>
    /// Defaults to false until set.
    /// </summary>
    public void SetAutoRun( bool value )
    {
        this.autoRun = value;
    }

    public Ionic.Zip.ExtractExistingFileAction GetExtractAction()
    {
        return this.extractAction;
    }

    /// <summary>
    /// The enum is Ionic.Zip.ExtractExistingFileAction, whose members choose what happens when an
    /// extracted file already exists.
    /// </summary>
    public void SetExtractAction( Ionic.Zip.ExtractExistingFileAction value )
    {
        this.extractAction = value;
    }

    public bool GetQuietMode()
    {
        return this.quietMode;
    }

    public void SetQuietMode( bool value )
    {
        this.quietMode = value;
    }

    public Version GetVersion()
    {
        return ( this.version );
    }

    /// <summary>
    /// Version may be null, and is null until set.
    /// </summary>
    public void SetVersion( Version aVersion )
    {
        this.version = aVersion;
    }

    public string GetCopyright()
    {
        return ( this.copyright );
    }

    public void SetCopyright( string copyright )
    {
        this.copyright = copyright;
    }

    public string GetIconFile()
    {
        return ( this.iconFile );
    }

    public void SetIconFile( string iconFile )
    {
        this.iconFile = iconFile;
    }

    public string GetTargetDir()
    {
        return ( this.targetDir );
    }

    public void SetTargetDir( string targetDir )
    {
        this.targetDir = targetDir;
    }

    public string GetPostCommand()
    {
        return ( this.postCommand );
    }

    public void SetPostCommand( string postCommand )
    {
        this.postCommand = postCommand;
    }

    public string GetTempDir()
    {
        return ( this.tempDir );
    }

    public void SetTempDir( string tempDir )
    {
        this.tempDir = tempDir;
    }
    public string GetPrefix()
    {
        return ( this.prefix );
    }

    public void SetPrefix( string prefix )
    {
        this.prefix = prefix;
    }

    /// <summary>
    /// These reference fields start as null, and the getters return null until the matching setter
    /// runs.
    /// </summary>
    private Version version = null;
    private string copyright = null;
    private string iconFile = null;
    private string targetDir = null;
    private string postCommand = null;
    private string tempDir = null;
    private string prefix = null;
    private Archive archive;
    private string title;
    private string productName;
    private string description;
    /// <summary>
    /// The two flags default to false.
    /// </summary>
    private bool autoRun;
    private bool quietMode;
    /// <summary>
    /// Until SetExtractAction is called, this holds the enum's zero value.
    /// </summary>
    private Ionic.Zip.ExtractExistingFileAction extractAction;
}
