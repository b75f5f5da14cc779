namespace Miredex.Rtmp {
    /// <summary>
    /// 描述：Admin Server对应函数名称
    /// </summary>
    public class AdminService {
        //Admin service方法定义
        public const string GET_LIVE_STREAMS = "getLiveStreams";
        public const string GET_LIVE_STREAMSTATS = "getLiveStreamStats";
    }
}
