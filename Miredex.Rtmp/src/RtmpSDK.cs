using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Miredex.Rtmp {
    /// <summary>
    /// 消息回调方法
    /// </summary>
    /// <param name="buf">信令消息</param>
    public delegate int CallBack(byte[] buf);

    /// <summary>
    /// @brief                  Rtmp客户端访问接口定义
    /// @brief                  实现RTMP客户端访问服务端
    /// </summary>
    public class RtmpSDK {
        /// <summary>
        /// 创建连接实例
        /// </summary>
        /// <returns>连接对象</returns>
        [DllImport("RtmpSDK.dll")]
        public static extern IntPtr RtmpSDK_CreateConnInfo();

        /// <summary>
        /// 释放连接实例
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <returns>0就是正常
        /// </returns>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_ReleaseConnInfo(IntPtr conn);

        /// <summary>
        /// 连接RTMP服务器
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="strUrl">服务器地址如:rtmp://host[:port]/l_app/instancess</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_Connect(IntPtr conn, string strUrl);

        /// <summary>
        /// 连接RTMP服务器(带认证信息)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="strUrl">服务器地址如:rtmp://host[:port]/admin</param>
        /// <param name="strLoginName">用户名</param>
        /// <param name="strPswd">密码</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_ConnectAdmin(IntPtr conn, string strUrl, string strLoginName, string strPswd);

        /// <summary>
        /// 调用RTMP服务(单向)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="stParams">要传递的参数数组</param>
        /// <param name="nParamNum">要传递的参数总个数</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_CallServer(IntPtr conn, string[] stParams, int nParamNum);

        /// <summary>
        /// 调用RTMP服务(双向)
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="strParams">要传递的参数数组</param>
        /// <param name="nParamNum">要传递的参数总个数</param>
        /// <param name="sbResultBuf">参数1,用于返回错误码</param>
        /// <param name="nBufLen">参数2,返回信息的最大缓冲长度</param>
        /// <returns>双向调用的返回结果</returns>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_CallTwoway(IntPtr conn, string[] strParams, int nParamNum, StringBuilder sbResultBuf, int nBufLen);

        /// <summary>
        /// 设置日志输出
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="nPrint">是否打印,1:打印;0:否</param>
        /// <param name="nLog">是否写日志文件,1:写日志;0:否</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_SetDbgOut(IntPtr conn, int nPrint, int nLog);

        /// <summary>
        /// 设置回调方法的指针，用于处理推送过来的消息
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="fnCallBack">回调函数</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_SetMsgCallBack(IntPtr conn, CallBack fnCallBack);

        /// <summary>
        /// 获取当前Rtmp连接状态
        /// </summary>
        /// <param name="conn">连接对象</param>
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_GetConnState(IntPtr conn);

        /// <summary>
        /// 获取版本号
        /// </summary>
        /// <param name="conn">连接对象</param>
        /// <param name="sbResultBuf">返回版本号</param> 
        [DllImport("RtmpSDK.dll")]
        public static extern int RtmpSDK_GetVersion(IntPtr conn, StringBuilder sbResultBuf);

        /// <summary>
        /// 调用RTMP服务器单向通知方法
        /// </summary>
        /// <param name="strIP">IP</param>
        /// <param name="strParams">方法参数</param>
        /// <returns>总是返回0</returns>
        public static int RtmpSDK_CallEx(string strIP, string[] strParams) {
            string strUrl = string.Format("rtmp://{0}/teach_app/", strIP);
            IntPtr hd = RtmpSDK_CreateConnInfo();
            RtmpSDK_Connect(hd, strUrl);
            RtmpSDK_CallServer(hd, strParams, strParams.Length);
            System.Threading.Thread.Sleep(200);
            RtmpSDK_ReleaseConnInfo(hd);
            return 0;
        }

        /// <summary>
        /// 调用RTMP服务器双向通知方法
        /// </summary>
        /// <param name="strIP">IP</param>
        /// <param name="strParams">方法参数</param>
        /// <param name="strResult">输出参数</param>
        /// <returns>true:调用成功 false:失败</returns>
        public static bool RtmpSDK_CallTwowayEx(string strIP, string[] strParams, out string strResult) {
            strResult = "";
            try {
                string strUrl = string.Format("rtmp://{0}/teach_app/", strIP);
                StringBuilder result = new StringBuilder(4096);
                IntPtr hd = RtmpSDK_CreateConnInfo();
                int ret = RtmpSDK_Connect(hd, strUrl);
                if (ret == 0) {
                    RtmpSDK_ReleaseConnInfo(hd);
                    strResult = "连接fms超时";
                    return false;
                }
                RtmpSDK_CallTwoway(hd, strParams, strParams.Length, result, result.Capacity);
                RtmpSDK_ReleaseConnInfo(hd);
                string tohandle = result.ToString();
                strResult = result.ToString();
                if (tohandle.IndexOf(AMFDefine.CALL_SUCCESS) < 0)
                    return false;

                int pos = tohandle.IndexOf(AMFDefine.TAG_PARAM);
                int pos2 = tohandle.IndexOf(",",pos);
                int length = AMFDefine.TAG_PARAM.Length;
                strResult = tohandle.Substring(pos + length, pos2 - pos - length);
            } catch {
                return false;
            }
            return true;
        }

    }
}
