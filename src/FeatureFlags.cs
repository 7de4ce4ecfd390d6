/// <summary>
/// Holds one switch, set at construction, and every getter, GetAll included, returns that same
/// value, so no category can be turned on by itself. The inspector tests get no names with false
/// and get the string-table names with true.
/// </summary>
sealed class FeatureFlags
{
    public FeatureFlags( bool all )
    {
        this.all = all;
    }

    public bool GetAll()
    {
        return this.all;
    }

    public bool GetBitmaps()
    {
        return this.all;
    }

    public bool GetResourceTables()
    {
        return this.all;
    }

    public bool GetFonts()
    {
        return this.all;
    }

    public bool GetResources()
    {
        return this.all;
    }

    public bool GetMenus()
    {
        return this.all;
    }

    public bool GetStrings()
    {
        return this.all;
    }

    public bool GetPlugins()
    {
        return this.all;
    }

    public bool GetAccelerators()
    {
        return this.all;
    }

    private readonly bool all;
}
