/*
 * Server-side RTMP method names kept as constants, so callers can name a remote method without
 * repeating its literal text.
 */
namespace Miredex.Rtmp {
    /// <summary>
    /// 描述：RTMP对应函数名称
    /// </summary>
    public class RtmpService {
        //以下对应ms RTMP服务方法
        public const string BROADCAST_MESSAGE = "CallServer";
        public const string CLEAR_STREAMS = "ClearStreams";
        public const string SEND_MESSAGE = "SendMsg";
        public const string GET_CONNECTNUM = "GetConnectNum";
    }
}
