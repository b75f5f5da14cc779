/*
 * Client-side Ice code for two remote interfaces: a serial-data call on CentralControlSvr and SQL
 * calls on DataSvr. Each proxy helper method gets a delegate through getDelegate__, which the
 * helper's createDelegateM__ override supplies as a marshaling DelM_ instance, so the casts to the
 * Del_ interfaces hold. That delegate writes the in-parameters in declaration order, invokes, then
 * reads the reply's encapsulation in the order the server writes it: out-parameters first, return
 * value last. checkedCast asks the remote object for its type, while uncheckedCast does not.
 */
using System;
using System.Collections.Generic;

namespace CentralControl
{
    // Servant interfaces

    public interface CentralControlSvr : Ice.Object, CentralControlSvrOperations_, CentralControlSvrOperationsNC_
    {
    }

    public interface DataSvr : Ice.Object, DataSvrOperations_, DataSvrOperationsNC_
    {
    }

    // Sequence helpers

    public sealed class RowHelper
    {
        /// <summary>
        /// A row travels as a string sequence, and Fill's result table is a size followed by that
        /// many such rows, so both ends must keep this layout.
        /// </summary>
        public static void write(IceInternal.BasicStream os__, string[] v__)
        {
            os__.writeStringSeq(v__);
        }

        public static string[] read(IceInternal.BasicStream is__)
        {
            return is__.readStringSeq();
        }
    }

    // Proxy helpers

    public sealed class CentralControlSvrPrxHelper : Ice.ObjectPrxHelperBase, CentralControlSvrPrx
    {
        /// <summary>
        /// Every context-less overload in this file forwards null, which in Ice means the proxy's
        /// own context is used.
        /// </summary>
        public void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen)
        {
            SendSerialData(strIp, baudRate, bufSend, nSendLen, nExpectLen, out bufRecv, out nRecvLen, null);
        }

        public void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Dictionary<string, string> context__)
        {
            // createDelegateM__ below returns a CentralControlSvrDelM_, so this cast holds; the
            // out-parameters are set only if the remote call returns without throwing.
            CentralControlSvrDel_ del__ = (CentralControlSvrDel_)getDelegate__();
            del__.SendSerialData(strIp, baudRate, bufSend, nSendLen, nExpectLen, out bufRecv, out nRecvLen, context__);
        }

        /// <summary>
        /// Gives null for a null proxy or when the object does not report the CentralControlSvr
        /// type id. A proxy already of the interface type skips the remote ice_isA round trip;
        /// otherwise a network failure in that call propagates as an exception.
        /// </summary>
        public static CentralControlSvrPrx checkedCast(Ice.ObjectPrx b)
        {
            if (b == null || !(b is CentralControlSvrPrx || b.ice_isA(CentralControlSvrDisp_.ice_staticId())))
            {
                return null;
            }
            return uncheckedCast(b);
        }

        /// <summary>
        /// Makes no remote call: it only copies b's reference into a new helper, so a wrong target
        /// shows up on the first operation.
        /// </summary>
        public static CentralControlSvrPrx uncheckedCast(Ice.ObjectPrx b)
        {
            CentralControlSvrPrxHelper h = new CentralControlSvrPrxHelper();
            h.copyFrom__(b);
            return h;
        }

        protected override Ice.ObjectDelM_ createDelegateM__()
        {
            return new CentralControlSvrDelM_();
        }
    }

    public sealed class DataSvrPrxHelper : Ice.ObjectPrxHelperBase, DataSvrPrx
    {
        public int ExecuteNonQuery(string strSql)
        {
            return ExecuteNonQuery(strSql, null);
        }

        public int ExecuteNonQuery(string strSql, Dictionary<string, string> context__)
        {
            return ((DataSvrDel_)getDelegate__()).ExecuteNonQuery(strSql, context__);
        }

        public string ExeScalar(string strSql)
        {
            return ExeScalar(strSql, null);
        }

        public string ExeScalar(string strSql, Dictionary<string, string> context__)
        {
            return ((DataSvrDel_)getDelegate__()).ExeScalar(strSql, context__);
        }

        public int Fill(string strSql, out string[][] strResultTable)
        {
            return Fill(strSql, out strResultTable, null);
        }

        public int Fill(string strSql, out string[][] strResultTable, Dictionary<string, string> context__)
        {
            return ((DataSvrDel_)getDelegate__()).Fill(strSql, out strResultTable, context__);
        }

        public bool GetState()
        {
            return GetState(null);
        }

        public bool GetState(Dictionary<string, string> context__)
        {
            return ((DataSvrDel_)getDelegate__()).GetState(context__);
        }

        public static DataSvrPrx checkedCast(Ice.ObjectPrx b)
        {
            if (b == null || !(b is DataSvrPrx || b.ice_isA(DataSvrDisp_.ice_staticId())))
            {
                return null;
            }
            DataSvrPrxHelper h = new DataSvrPrxHelper();
            h.copyFrom__(b);
            return h;
        }

        protected override Ice.ObjectDelM_ createDelegateM__()
        {
            return new DataSvrDelM_();
        }
    }

    // Marshaling delegates

    public sealed class CentralControlSvrDelM_ : Ice.ObjectDelM_, CentralControlSvrDel_
    {
        /// <summary>
        /// Writes strIp, baudRate, bufSend, nSendLen and nExpectLen, then reads bufRecv and
        /// nRecvLen; the server must unmarshal in exactly this order. Idempotent mode in Ice lets
        /// the runtime retry the call after some failures.
        /// </summary>
        public void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = getOutgoing__("SendSerialData", Ice.OperationMode.Idempotent, context__);
            IceInternal.BasicStream os__ = og__.ostr();
            os__.writeString(strIp);
            os__.writeInt(baudRate);
            os__.writeByteSeq(bufSend);
            os__.writeInt(nSendLen);
            os__.writeInt(nExpectLen);
            // invoke finishes and sends the request and returns the reply stream; connection and
            // remote failures arrive here as exceptions.
            IceInternal.BasicStream is__ = og__.invoke();
            is__.startReadEncaps();
            bufRecv = is__.readByteSeq();
            nRecvLen = is__.readInt();
            is__.endReadEncaps();
        }
    }

    public sealed class DataSvrDelM_ : Ice.ObjectDelM_, DataSvrDel_
    {
        public int ExecuteNonQuery(string strSql, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = getOutgoing__("ExecuteNonQuery", Ice.OperationMode.Idempotent, context__);
            og__.ostr().writeString(strSql);
            IceInternal.BasicStream is__ = og__.invoke();
            is__.startReadEncaps();
            int ret__ = is__.readInt();
            is__.endReadEncaps();
            return ret__;
        }

        public string ExeScalar(string strSql, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = getOutgoing__("ExeScalar", Ice.OperationMode.Idempotent, context__);
            og__.ostr().writeString(strSql);
            IceInternal.BasicStream is__ = og__.invoke();
            is__.startReadEncaps();
            string ret__ = is__.readString();
            is__.endReadEncaps();
            return ret__;
        }

        public int Fill(string strSql, out string[][] strResultTable, Dictionary<string, string> context__)
        {
            IceInternal.Outgoing og__ = getOutgoing__("Fill", Ice.OperationMode.Idempotent, context__);
            og__.ostr().writeString(strSql);
            IceInternal.BasicStream is__ = og__.invoke();
            is__.startReadEncaps();
            // The table arrives as a row count, then each row as a string sequence, and only then
            // the return value. Example: two rows of three cells read as size 2, then two
            // RowHelper.read calls giving 3 strings each, then the int.
            strResultTable = new string[is__.readSize()][];
            for (int ix__0 = 0; ix__0 < strResultTable.Length; ++ix__0)
            {
                strResultTable[ix__0] = RowHelper.read(is__);
            }
            int ret__ = is__.readInt();
            is__.endReadEncaps();
            return ret__;
        }

        public bool GetState(Dictionary<string, string> context__)
        {
            // GetState has no in-parameters, so nothing is written between getOutgoing__ and
            // invoke.
            IceInternal.BasicStream is__ = getOutgoing__("GetState", Ice.OperationMode.Idempotent, context__).invoke();
            is__.startReadEncaps();
            bool ret__ = is__.readBool();
            is__.endReadEncaps();
            return ret__;
        }
    }
}
