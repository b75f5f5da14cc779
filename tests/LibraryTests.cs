/*
 * Checks the client libraries against the servers of the "servers" collection. DataSvr is checked
 * for reads, writes and the values it returns on failure. Ice is checked with a call into
 * SerialSvr, hosted in the test process, and with failing casts and calls at the DataSvrWeb
 * endpoint. RtmpSDK is checked against a MediaServer started in the test process and against
 * addresses where calls must fail.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using CentralControl;
using Miredex.Rtmp;
using Xunit;

namespace ImportStream.Tests
{
    [Collection("servers")]
    public class DataSvrTests
    {
        private readonly Miredex.DataSvr.DataSvr db_;

        public DataSvrTests(Servers servers)
        {
            // Reset runs before every test; db_ serves only the failure checks, while the read
            // test opens its own DATASVR_ETAH connection.
            db_ = servers.Reset();
        }

        [Fact]
        public void ReadsUpdatesAndReadsBack()
        {
            Miredex.DataSvr.DataSvr db = new Miredex.DataSvr.DataSvr();
            Assert.True(db.Open("127.0.0.1", Miredex.DataSvr.DataSvr.DATASVR_ETAH));
            Assert.True(db.GetSate());
            DataTable dt = null;
            // Fill returns the row count, 3, and fills the table even though dt starts as null;
            // the check against "102" shows that ClassRoomName comes back as a string.
            Assert.Equal(3, db.Fill("select ClassRoomID, ClassRoomName from tClassRoom where state = 1 order by ClassRoomID", ref dt));
            Assert.Equal(new[] { "ClassRoomID", "ClassRoomName" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("102", dt.Rows[1][1]);
            // ExecuteNonQuery returns the number of rows changed, and ExeScalar returns the single
            // value as text.
            Assert.Equal(1, db.ExecuteNonQuery("update tClassRoom set Equipment1='x',EquipmentCount=1  from tClassRoom where ClassRoomID = '102'"));
            Assert.Equal("x|1", db.ExeScalar("select Equipment1 || '|' || EquipmentCount from tClassRoom where ClassRoomID = '102'"));
            db.Close();
            Assert.False(db.GetSate());
        }

        [Fact]
        public void FailuresGiveTheirDefaults()
        {
            Assert.False(new Miredex.DataSvr.DataSvr().Open("127.0.0.2", Miredex.DataSvr.DataSvr.DATASVR_WEB)); // nothing listens there
            Assert.False(new Miredex.DataSvr.DataSvr().Open("127.0.0.1", "NoSuchSvr"));
            DataTable dt = null;
            // An invalid query gives -1 while a query with no rows gives 0; a failed update also
            // gives -1, and a scalar with no row gives "".
            Assert.Equal(-1, db_.Fill("select x from nowhere", ref dt));
            Assert.Equal(0, db_.Fill("select * from tBuild where BuildID = 9", ref dt));
            Assert.Equal(-1, db_.ExecuteNonQuery("update nowhere set x = 1"));
            Assert.Equal("", db_.ExeScalar("select BuildName from tBuild where BuildID = 9"));
        }
    }

    public class SerialSvr : CentralControlSvrDisp_
    {
        public override void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Ice.Current current__)
        {
            // Echoes the address, the baud rate and only the first nSendLen bytes, so a test can
            // see every argument arrive.
            bufRecv = Encoding.ASCII.GetBytes(strIp + ":" + baudRate + ":" + Encoding.ASCII.GetString(bufSend, 0, nSendLen));
            // For "box1:9600:AB", 12 bytes, and nExpectLen 5, nRecvLen is 5 while bufRecv still
            // holds all 12 bytes.
            nRecvLen = Math.Min(bufRecv.Length, nExpectLen);
        }
    }

    [Collection("servers")]
    public class CentralControlTests
    {
        [Fact]
        public void SendSerialDataReachesTheServant()
        {
            Ice.Communicator ic = Ice.Util.initialize();
            // The servant is served in this process on port 11132 under the identity the proxy
            // asks for.
            Ice.ObjectAdapter adapter = ic.createObjectAdapterWithEndpoints("Serial", "tcp -h 127.0.0.1 -p 11132");
            adapter.add(new SerialSvr(), "CentralControlSvr");
            adapter.activate();
            try
            {
                CentralControlSvrPrx svr = CentralControlSvrPrxHelper.checkedCast(ic.stringToProxy("CentralControlSvr:tcp -h 127.0.0.1 -p 11132").ice_timeout(3000));
                byte[] recv;
                int len;
                // Three bytes are given but nSendLen is 2, so only "AB" reaches the servant.
                svr.SendSerialData("box1", 9600, new byte[] { 65, 66, 67 }, 2, 5, out recv, out len);
                Assert.Equal("box1:9600:AB", Encoding.ASCII.GetString(recv));
                Assert.Equal(5, len);
            }
            finally
            {
                // Destroying the communicator in finally also shuts the adapter and frees port
                // 11132.
                ic.destroy();
            }
        }

        [Fact]
        public void WrongTypeOperationOrIdentityFail()
        {
            Ice.Communicator ic = Ice.Util.initialize();
            Ice.ObjectPrx data = ic.stringToProxy("DataSvrWeb:tcp -h 127.0.0.1 -p 11131");
            // checkedCast asks the DataSvrWeb object for its type and gives null on a mismatch.
            // uncheckedCast skips that check, so the call reaches the object and fails only there.
            Assert.Null(CentralControlSvrPrxHelper.checkedCast(data));
            byte[] recv;
            int len;
            Assert.Throws<Ice.OperationNotExistException>(() => CentralControlSvrPrxHelper.uncheckedCast(data).SendSerialData("", 0, null, 0, 0, out recv, out len));
            Assert.Throws<Ice.ObjectNotExistException>(() => DataSvrPrxHelper.checkedCast(ic.stringToProxy("Nobody:tcp -h 127.0.0.1 -p 11131")));
            Assert.Throws<Ice.ConnectFailedException>(() => DataSvrPrxHelper.checkedCast(ic.stringToProxy("DataSvrWeb:tcp -h 127.0.0.1 -p 1")));
        }
    }

    [Collection("servers")]
    public class RtmpTests
    {
        [Fact]
        public void TwowayAndOnewayCallsReachTeachApp()
        {
            // The admin name and password match those given to ConnectAdmin below, and the two
            // live streams are there for CLEAR_STREAMS to empty.
            MediaServer.MediaServer media = new MediaServer.MediaServer(19350, "admin", "admin", new[] { "a", "b" });
            media.Start();
            try
            {
                string result;
                Assert.True(RtmpSDK.RtmpSDK_CallTwowayEx("127.0.0.1:19350", new[] { RtmpService.GET_CONNECTNUM }, out result), result);
                Assert.Equal("1", result);
                RtmpSDK.RtmpSDK_CallEx("127.0.0.1:19350", new[] { RtmpService.CLEAR_STREAMS });
                IntPtr conn = RtmpSDK.RtmpSDK_CreateConnInfo();
                Assert.Equal(1, RtmpSDK.RtmpSDK_ConnectAdmin(conn, "rtmp://127.0.0.1:19350/teach_app/", "admin", "admin"));
                StringBuilder streams = new StringBuilder(4096);
                RtmpSDK.RtmpSDK_CallTwoway(conn, new[] { AdminService.GET_LIVE_STREAMS, "teach_app" }, 2, streams, streams.Capacity);
                RtmpSDK.RtmpSDK_ReleaseConnInfo(conn);
                // CLEAR_STREAMS emptied the list, so GET_LIVE_STREAMS returns only the success
                // prefix with no stream entries.
                Assert.Equal(AMFDefine.CALL_SUCCESS + ",", streams.ToString());
            }
            finally
            {
                media.Stop();
            }
        }

        [Fact]
        public void FailedCallsGiveFalse()
        {
            string result;
            Assert.False(RtmpSDK.RtmpSDK_CallTwowayEx("127.0.0.1:1", new[] { RtmpService.GET_CONNECTNUM }, out result)); // nothing listens
            // When nothing is listening, the result holds the timeout text rather than a reply.
            Assert.Equal("连接fms超时", result);
            Assert.False(RtmpSDK.RtmpSDK_CallTwowayEx("127.0.0.1", new[] { "NoSuchMethod" }, out result));
            // A server that is reached answers an unknown method with the failure prefix alone.
            Assert.Equal(AMFDefine.CALL_FAILED + ",", result);
            IntPtr conn = RtmpSDK.RtmpSDK_CreateConnInfo();
            // A wrong password gives 0, and the connection info is released all the same.
            Assert.Equal(0, RtmpSDK.RtmpSDK_ConnectAdmin(conn, "rtmp://127.0.0.1:1935/teach_app/", "admin", "wrong"));
            RtmpSDK.RtmpSDK_ReleaseConnInfo(conn);
        }
    }
}
