/*
 * Exposes the per-product folders under CommonUtil.DeploymentPath\EvteTo, each recomputed on every
 * read and ending in a backslash, so DeploymentPath must be set first or Path.Combine throws on
 * null.
 */
using System.IO;

namespace EvteTo.BDD.TaskAction.common
{
    public class DeploymentShareFolder
    {
        public static string HorizonAgent => Path.Combine(CommonUtil.DeploymentPath, @"EvteTo\HorizonAgent\");
        public static string EvteToTools => Path.Combine(CommonUtil.DeploymentPath, @"EvteTo\EvteToTools\");
        public static string DEM => Path.Combine(CommonUtil.DeploymentPath, @"EvteTo\DEM\");
        public static string AppVolumesAgent => Path.Combine(CommonUtil.DeploymentPath, @"EvteTo\AppVolumesAgent\");
        public static string OSOT => Path.Combine(CommonUtil.DeploymentPath, @"EvteTo\OSOT\");
    }
}
