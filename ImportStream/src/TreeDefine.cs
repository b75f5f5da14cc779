namespace ImportStream
{
    /// <summary>
    /// 教室树结点层次
    /// </summary>
    public enum TreeLevel
    {
        ClassRoom,
        Stream
    }

    /// <summary>
    /// 教室树结点图标,对应imageList1
    /// </summary>
    public enum TreeImgIndex
    {
        ImgOn = 0,      //在线(绿)
        ImgOff,         //不在线(红)
        ImgDisable,     //未发布(灰)
        ImgSelected     //选中(蓝)
    }

    /// <summary>
    /// 教室树结点数据
    /// </summary>
    public struct TreeTag
    {
        public TreeLevel level;
        public string strClassID;
    }
}
