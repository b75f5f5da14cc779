namespace ImportStream.Properties
{
    /// <summary>
    /// 强类型资源类,用于查找本地化的字符串。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("ImportStream.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string useing
        {
            get { return ResourceManager.GetString("useing"); }
        }

        internal static string tips
        {
            get { return ResourceManager.GetString("tips"); }
        }

        internal static string fmsFailed
        {
            get { return ResourceManager.GetString("fmsFailed"); }
        }

        internal static string databaseFailed
        {
            get { return ResourceManager.GetString("databaseFailed"); }
        }

        internal static string building
        {
            get { return ResourceManager.GetString("building"); }
        }

        internal static string classroom
        {
            get { return ResourceManager.GetString("classroom"); }
        }

        internal static string prep
        {
            get { return ResourceManager.GetString("prep"); }
        }

        internal static string publish
        {
            get { return ResourceManager.GetString("publish"); }
        }

        internal static string limit
        {
            get { return ResourceManager.GetString("limit"); }
        }

        internal static string streamExist
        {
            get { return ResourceManager.GetString("streamExist"); }
        }
    }
}
