using System;
using System.Runtime.InteropServices;

namespace Miredex.Rtmp {
    /// <summary>
    /// @brief                  Rtmp播放器接口定义
    /// @brief                  连接RTMP服务器并在窗口中播放直播流
    /// </summary>
    public class PlaySDK_Ex {
        /// <summary>
        /// 连接RTMP服务器
        /// </summary>
        /// <param name="strUrl">服务器地址如:rtmp://host[:port]/l_app/</param>
        /// <param name="strLoginName">用户名</param>
        /// <param name="strPswd">密码</param>
        /// <param name="hWnd">播放窗口句柄</param>
        /// <returns>连接对象,失败时为IntPtr.Zero</returns>
        [DllImport("PlaySDK.dll")]
        public static extern IntPtr PlaySDK_Connect(string strUrl, string strLoginName, string strPswd, IntPtr hWnd);

        /// <summary>
        /// 设置图像大小
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="nWidth">宽</param>
        /// <param name="nHeight">高</param>
        [DllImport("PlaySDK.dll")]
        public static extern int PlaySDK_SetImageSize(IntPtr conn, int nWidth, int nHeight);

        /// <summary>
        /// 设置声音
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="nAudio">1:打开;0:关闭</param>
        [DllImport("PlaySDK.dll")]
        public static extern int PlaySDK_SetAudio(IntPtr conn, int nAudio);

        /// <summary>
        /// 播放流
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="strStreamName">流名称</param>
        /// <returns>0:失败</returns>
        [DllImport("PlaySDK.dll")]
        public static extern int PlaySDK_Play(IntPtr conn, string strStreamName);

        /// <summary>
        /// 获取最后的错误信息
        /// </summary>
        [DllImport("PlaySDK.dll")]
        public static extern string PlaySDK_GetLastError();

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <param name="conn">连接对象</param>
        [DllImport("PlaySDK.dll")]
        public static extern int PlaySDK_Stop(IntPtr conn);
    }
}
