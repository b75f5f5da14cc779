/*
 * Reply markers: RtmpSDK_CallTwowayEx needs the success text to report true, then reads the value
 * after Param= up to the next comma.
 */
namespace Miredex.Rtmp {
    /// <summary>
    /// 描述：返回字符串定义
    /// </summary>
    public class AMFDefine {
        //以下返回值均对应字符串CallResult=RtmpSDK.Call.Success,其余情况返回失败
        public const string CALL_SUCCESS = "CallResult=RtmpSDK.Call.Success";
        public const string CALL_FAILED = "CallResult=RtmpSDK.Call.Failed";
        //以下对应的字符串为Param=xxxxxx,其中xxxxxx为返回值内容
        public const string TAG_PARAM = "Param=";
    }
}
