/*
 * Client wrapper for the remote DataSvr. Open builds a proxy to the named object on port 11131 of
 * a host and verifies its type, and the query methods forward to that proxy. Every method catches
 * all exceptions and returns a failure value instead (false, -1 or null), which also happens when
 * Open was never called or failed and the proxy is null. Open calls Close first, so calling it
 * again releases the earlier communicator.
 */
using System;
using System.Data;

namespace Miredex.DataSvr
{
    public class DataSvr
    {
        public static string DATASVR_ETAH=  "DataSvrEtah";
        public static string DATASVR_WEB = "DataSvrWeb";

        private Ice.Communicator m_ic    = null;

        private string m_strIP           = ""; 

        /// <summary>
        /// Null until Open succeeds, and null again after Close.
        /// </summary>
        public CentralControl.DataSvrPrx m_dataSvrPrx 
                                         = null;
        private const int N_TIME_OUT     = 3000;                //通信超时

           //获取代理
        private Ice.ObjectPrx GetObjectPrx(string strInterfaceName) {
            // Example: with m_strIP "server1", GetObjectPrx("DataSvrWeb") parses "DataSvrWeb:tcp
            // -h server1 -p 11131".
            string strObjPrx = strInterfaceName + ":tcp -h " + m_strIP + " -p 11131";
            Ice.ObjectPrx objPrx = m_ic.stringToProxy(strObjPrx);
            // Ice proxies are immutable, so each ice_ call gives a new proxy that must be kept;
            // the timeout is N_TIME_OUT milliseconds.
            objPrx = objPrx.ice_twoway().ice_timeout(N_TIME_OUT).ice_secure(false);
            return objPrx;
        }

        public bool Open(string strIP, string strDataSvr)
        {   
            Ice.ObjectPrx objectPrx;
            try
            {

                Close();
                m_strIP = strIP;
                m_ic = Ice.Util.initialize();
                objectPrx = GetObjectPrx(strDataSvr);
                // checkedCast makes a remote call. An unreachable server throws into the catch,
                // and a wrong object type gives null; both end in false.
                m_dataSvrPrx = CentralControl.DataSvrPrxHelper.checkedCast(objectPrx);
                return m_dataSvrPrx != null;
            }
            catch (System.Exception)
            {
              
            }
            return false;
        }

        public void Close()
        {
            try
            {
                 if(m_ic != null)
                 {
                     m_ic.shutdown();
                     m_ic.destroy();
                     m_ic = null;
                     m_dataSvrPrx = null;
                 }

            }
            catch (System.Exception)
            {
            	
            }
        }

        public bool GetSate()
        {
            try
            {
                return m_dataSvrPrx.GetState();
            }
            catch (System.Exception)
            {
                
            }
            return false;
        }

        public int ExecuteNonQuery(string strSql)
        {
            try
            {
            	 return m_dataSvrPrx.ExecuteNonQuery(strSql);
            }
            catch (System.Exception)
            {
            	
            }
            // -1 separates failure from zero affected rows.
            return -1;
        }

        public string ExeScalar(string strSql) 
        {
            try
            {
                return m_dataSvrPrx.ExeScalar(strSql);
            }
            catch (System.Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// dt is replaced by a new empty table before the call, so on 0 or -1 the caller gets a
        /// table without columns. When the count is positive, row 0 supplies the column names and
        /// rows 1 onward the data. Example: {{"id","name"},{"1","a"},{"2","b"}} with count 2 gives
        /// columns id and name and two rows, and returns 2. A data row with more cells than row 0
        /// has throws and returns -1.
        /// </summary>
        public int Fill(string strSql,ref DataTable dt)
        {
            dt = new DataTable();
            string[][] strResultTable;
            try
            {   
                int nRes = m_dataSvrPrx.Fill(strSql, out strResultTable);
                if (nRes > 0)
                {
                    for (int nCol = 0; nCol < strResultTable[0].Length; nCol++)
                    {
                        dt.Columns.Add(strResultTable[0][nCol]);
                    }

                    for (int nRow = 1; nRow < strResultTable.Length; nRow++)
                    {
                        DataRow row = dt.NewRow();
                        for (int nUnit = 0; nUnit < strResultTable[nRow].Length; nUnit++)
                        {
                            row[nUnit] = strResultTable[nRow][nUnit];
                        }
                        dt.Rows.Add(row);
                    }
                    return nRes;
                }          
                return 0;
            }
            catch (System.Exception)
            {
            	
            }
            return -1;
        }

    }
}
