namespace EvteTo.BDD.TaskAction.common
{
    /// <summary>
    /// Member names double as folder names under &lt;share&gt;\EvteTo and as localization
    /// resource names, so renaming one changes both.
    /// </summary>
    public enum SupportProduct
    {
        HorizonAgent,
        EvteToTools,
        DEM,
        AppVolumesAgent,
        OSOT
    }
}
