/*
 * Holds shared string constants for the asset-bundle manifest name, a start-running key and a
 * verify-file list path.
 */
using UnityEngine;

namespace HotUpdateModel
{
    public class ABDefine

    {
        public static string ASSETBUNDLE_MANIFEST = "AssetBundleManifest";
        public static string ReceiveInfoStartRunning = "ReceiveInfoStartRunning"; 
       public static string ProjectVerifyFiles = "/ProjectVerifyFiles.txt"; //验证文件列表名称
    }
}
