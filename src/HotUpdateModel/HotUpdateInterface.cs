using UnityEngine;

namespace HotUpdateModel
{
    /// <summary>
    /// 开始继续游戏回调接口
    /// </summary>
    public interface IStartGame
    {
        void ReceiveInfoStartRunning();

    }

    /// <summary>
    /// 资源加载完成回调
    /// </summary>
    public delegate void DelLoadComplete(string abName);

}
