/// <summary>
/// Entry point to the game's shared services: resources, saved data and tables.
/// </summary>
public static class GameKernel
{
    private static ResourceMgr _resourceMgr;
    private static DataCenter _dataCenter;
    private static BinData _binData;

    /// <summary>
    /// Builds the services, reading the tables and the saved data.
    /// </summary>
    public static void Create()
    {
        _resourceMgr = new ResourceMgr();
        _binData = new BinData();
        _dataCenter = new DataCenter();
    }

    /// <summary>
    /// The resource loader.
    /// </summary>
    public static ResourceMgr GetResourceMgr()
    {
        return _resourceMgr;
    }

    /// <summary>
    /// The saved player and skin data.
    /// </summary>
    public static DataCenter GetDataCenter()
    {
        return _dataCenter;
    }

    /// <summary>
    /// The data tables.
    /// </summary>
    public static BinData GetBinData()
    {
        return _binData;
    }
}
