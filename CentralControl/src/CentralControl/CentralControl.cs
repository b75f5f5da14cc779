/*
 * Server-side Ice skeletons and client-facing interfaces for two remote services.
 * CentralControlSvr has one operation taking an address string, a rate, a byte buffer with send
 * and expected lengths, and returning a byte buffer and a length. DataSvr takes SQL text and
 * returns a count, a string, or a table of string rows, plus a parameterless bool query. The Ice
 * runtime calls dispatch__, which binary-searches the operation name in a sorted table and hands
 * off to a static per-operation method. That method unmarshals the in-parameters, calls the
 * abstract servant method a subclass supplies, and writes the out-parameters and then the return
 * value to the reply stream.
 */
using System;
using System.Collections.Generic;
using Ice;
using IceInternal;


namespace CentralControl
{
    // Dispatch generated interface

    public abstract class CentralControlSvrDisp_ : Ice.ObjectImpl, CentralControlSvr
    {
        #region Slice operations

        #region Slice type-related members

        /// <summary>
        /// Must stay in ordinal sorted order because ice_isA binary-searches it;
        /// "::CentralControl::CentralControlSvr" sorts before "::Ice::Object" since 'C' precedes
        /// 'I'. Index 0 must be this interface's own id, because ice_id and ice_staticId return
        /// ids__[0].
        /// </summary>
        public static new string[] ids__ =
        {
            "::CentralControl::CentralControlSvr",
            "::Ice::Object"
        };

        #endregion

        #region Operation dispatch

        /// <summary>
        /// Subclasses implement this; the Current carries the request's identity, facet, operation
        /// name and mode. As out parameters, bufRecv and nRecvLen must be assigned before return,
        /// and SendSerialData___ marshals them in that order.
        /// </summary>
        public abstract void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Ice.Current current__);

        /// <summary>
        /// Local convenience overload that passes defaultCurrent, so an implementation called this
        /// way sees no real request identity or context.
        /// </summary>
        public void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen)
        {
            SendSerialData(strIp, baudRate, bufSend, nSendLen, nExpectLen, out bufRecv, out nRecvLen, Ice.ObjectImpl.defaultCurrent);
        }

        #endregion

        #endregion

        #region Ice.Object members

        public override bool ice_isA(string s)
        {
            // BinarySearch returns a non-negative index only on an exact ordinal match. For
            // example, "::Ice::Object" is found at index 1 and yields true, while a differently
            // cased id yields a negative index and false.
            return System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override bool ice_isA(string s, Ice.Current current__)
        {
            return System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override string[] ice_ids()
        {
            return ids__;
        }

        public override string[] ice_ids(Ice.Current current__)
        {
            return ids__;
        }

        public override string ice_id()
        {
            return ids__[0];
        }

        public override string ice_id(Ice.Current current__)
        {
            return ids__[0];
        }

        public static new string ice_staticId()
        {
            return ids__[0];
        }

        #endregion

        #region Operation dispatch

        /// <summary>
        /// Reads the in-parameters in the fixed wire order string, int, byte sequence, int, int; it
        /// must match the caller's write order or every later field is misread. It then invokes the
        /// servant and writes bufRecv followed by nRecvLen, with no return value since the
        /// operation is void.
        /// </summary>
        public static Ice.DispatchStatus SendSerialData___(CentralControlSvr obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            // Compares the request's mode against Idempotent before any parameter is read, so a
            // mismatched request is rejected without touching the input stream.
            checkMode__(Ice.OperationMode.Idempotent, current__.mode);
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string strIp;
            strIp = is__.readString();
            int baudRate;
            baudRate = is__.readInt();
            byte[] bufSend;
            bufSend = is__.readByteSeq();
            int nSendLen;
            nSendLen = is__.readInt();
            int nExpectLen;
            nExpectLen = is__.readInt();
            // Closes the input encapsulation before the servant runs, so all in-parameters are
            // consumed first.
            is__.endReadEncaps();
            byte[] bufRecv;
            int nRecvLen;
            // The reply stream is fetched before the call but written only after it returns; if
            // the servant throws, nothing is written here and the exception propagates to the Ice
            // runtime.
            IceInternal.BasicStream os__ = inS__.ostr();
            obj__.SendSerialData(strIp, baudRate, bufSend, nSendLen, nExpectLen, out bufRecv, out nRecvLen, current__);
            os__.writeByteSeq(bufRecv);
            os__.writeInt(nRecvLen);
            return Ice.DispatchStatus.DispatchOK;
        }

        #region Skeleton

        /// <summary>
        /// Maps the operation name to an index in all__ by ordinal binary search and switches on
        /// that index. For example, "ice_ping" gives 4 and "SendSerialData" gives 0. An unknown
        /// name gives a negative index and an OperationNotExistException carrying identity, facet
        /// and operation.
        /// </summary>
        public override Ice.DispatchStatus dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            int pos = System.Array.BinarySearch(all__, current__.operation, IceUtilInternal.StringUtil.OrdinalStringComparer);
            if (pos < 0)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }

            switch (pos)
            {
                case 0:
                {
                    return SendSerialData___(this, inS__, current__);
                }
                case 1:
                {
                    return Ice.ObjectImpl.ice_id___(this, inS__, current__);
                }
                case 2:
                {
                    return Ice.ObjectImpl.ice_ids___(this, inS__, current__);
                }
                case 3:
                {
                    return Ice.ObjectImpl.ice_isA___(this, inS__, current__);
                }
                case 4:
                {
                    return Ice.ObjectImpl.ice_ping___(this, inS__, current__);
                }
            }

            // Reached only if all__ and the case labels disagree; asserts in debug builds, then
            // fails the request the same way as an unknown name.
            System.Diagnostics.Debug.Assert(false);
            throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
        }

        /// <summary>
        /// Order must be ordinal-sorted for BinarySearch, and each position must equal its case
        /// label in dispatch__. "SendSerialData" sorts first because uppercase 'S' precedes
        /// lowercase 'i'.
        /// </summary>
        private static string[] all__ =
        {
            "SendSerialData",
            "ice_id",
            "ice_ids",
            "ice_isA",
            "ice_ping"
        };

        #endregion

        #endregion

        #region Marshaling support

        /// <summary>
        /// Writes the type id and an empty slice, since the type carries no data members, then lets
        /// the base class write the Ice::Object slice.
        /// </summary>
        public override void write__(IceInternal.BasicStream os__)
        {
            os__.writeTypeId(ice_staticId());
            os__.startWriteSlice();
            os__.endWriteSlice();
            base.write__(os__);
        }

        /// <summary>
        /// rid__ tells whether this slice's type id is still unread in the stream. The base is
        /// called with true because its own type id follows.
        /// </summary>
        public override void read__(IceInternal.BasicStream is__, bool rid__)
        {
            if (rid__)
            {
                is__.readTypeId();
            }
            is__.startReadSlice();
            is__.endReadSlice();
            base.read__(is__, true);
        }

        /// <summary>
        /// Both stream-API overloads unconditionally throw MarshalException, so instances can be
        /// marshaled only through BasicStream.
        /// </summary>
        public override void write__(Ice.OutputStream outS__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type CentralControl::CentralControlSvr was not generated with stream support";
            throw ex;
        }

        public override void read__(Ice.InputStream inS__, bool rid__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type CentralControl::CentralControlSvr was not generated with stream support";
            throw ex;
        }

        #endregion
    }

    /// <summary>
    /// Skeleton for DataSvr with four operations taking SQL text or nothing; it works like
    /// CentralControlSvrDisp_, with sorted type ids, a name-sorted operation table and
    /// per-operation unmarshal/invoke/marshal methods.
    /// </summary>
    public abstract class DataSvrDisp_ : Ice.ObjectImpl, DataSvr
    {
        #region Slice operations

        #region Slice type-related members

        /// <summary>
        /// Sorted ordinally for ice_isA's binary search; index 0 is the id returned by ice_id and
        /// ice_staticId.
        /// </summary>
        public static new string[] ids__ =
        {
            "::CentralControl::DataSvr",
            "::Ice::Object"
        };

        #endregion

        #region Operation dispatch

        public abstract int ExecuteNonQuery(string strSql, Ice.Current current__);

        public int ExecuteNonQuery(string strSql)
        {
            return ExecuteNonQuery(strSql, Ice.ObjectImpl.defaultCurrent);
        }

        public abstract string ExeScalar(string strSql, Ice.Current current__);

        public string ExeScalar(string strSql)
        {
            return ExeScalar(strSql, Ice.ObjectImpl.defaultCurrent);
        }

        /// <summary>
        /// strResultTable is an array of rows, each a string array; Fill___ writes it before the
        /// int return value.
        /// </summary>
        public abstract int Fill(string strSql, out string[][] strResultTable, Ice.Current current__);

        public int Fill(string strSql, out string[][] strResultTable)
        {
            return Fill(strSql, out strResultTable, Ice.ObjectImpl.defaultCurrent);
        }

        public abstract bool GetState(Ice.Current current__);

        public bool GetState()
        {
            return GetState(Ice.ObjectImpl.defaultCurrent);
        }

        #endregion

        #endregion

        #region Ice.Object members

        public override bool ice_isA(string s)
        {
            return System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override bool ice_isA(string s, Ice.Current current__)
        {
            return System.Array.BinarySearch(ids__, s, IceUtilInternal.StringUtil.OrdinalStringComparer) >= 0;
        }

        public override string[] ice_ids()
        {
            return ids__;
        }

        public override string[] ice_ids(Ice.Current current__)
        {
            return ids__;
        }

        public override string ice_id()
        {
            return ids__[0];
        }

        public override string ice_id(Ice.Current current__)
        {
            return ids__[0];
        }

        public static new string ice_staticId()
        {
            return ids__[0];
        }

        #endregion

        #region Operation dispatch

        /// <summary>
        /// Reads a single string from the request encapsulation, invokes the servant, and writes
        /// its int result as the whole reply body.
        /// </summary>
        public static Ice.DispatchStatus ExecuteNonQuery___(DataSvr obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Idempotent, current__.mode);
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string strSql;
            strSql = is__.readString();
            is__.endReadEncaps();
            IceInternal.BasicStream os__ = inS__.ostr();
            int ret__ = obj__.ExecuteNonQuery(strSql, current__);
            os__.writeInt(ret__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Same shape as ExecuteNonQuery___ but writes the returned string.
        /// </summary>
        public static Ice.DispatchStatus ExeScalar___(DataSvr obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Idempotent, current__.mode);
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string strSql;
            strSql = is__.readString();
            is__.endReadEncaps();
            IceInternal.BasicStream os__ = inS__.ostr();
            string ret__ = obj__.ExeScalar(strSql, current__);
            os__.writeString(ret__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// Writes the table as a size followed by each row through RowHelper.write, then the int
        /// return value last. A null table is written as size 0, exactly like an empty array, so
        /// the caller cannot tell the two apart. For example, a 3-row table produces size 3, three
        /// rows, then the int.
        /// </summary>
        public static Ice.DispatchStatus Fill___(DataSvr obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Idempotent, current__.mode);
            IceInternal.BasicStream is__ = inS__.istr();
            is__.startReadEncaps();
            string strSql;
            strSql = is__.readString();
            is__.endReadEncaps();
            string[][] strResultTable;
            IceInternal.BasicStream os__ = inS__.ostr();
            int ret__ = obj__.Fill(strSql, out strResultTable, current__);
            if (strResultTable == null)
            {
                os__.writeSize(0);
            }
            else
            {
                os__.writeSize(strResultTable.Length);
                for (int ix__0 = 0; ix__0 < strResultTable.Length; ++ix__0)
                {
                    RowHelper.write(os__, strResultTable[ix__0]);
                }
            }
            os__.writeInt(ret__);
            return Ice.DispatchStatus.DispatchOK;
        }

        /// <summary>
        /// The operation has no in-parameters, so the empty request encapsulation is skipped rather
        /// than read.
        /// </summary>
        public static Ice.DispatchStatus GetState___(DataSvr obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            checkMode__(Ice.OperationMode.Idempotent, current__.mode);
            IceInternal.BasicStream is__ = inS__.istr();
            is__.skipEmptyEncaps();
            IceInternal.BasicStream os__ = inS__.ostr();
            bool ret__ = obj__.GetState(current__);
            os__.writeBool(ret__);
            return Ice.DispatchStatus.DispatchOK;
        }

        #region Skeleton

        /// <summary>
        /// Same lookup as in CentralControlSvrDisp_, over a table of eight names. "ExeScalar" sorts
        /// before "ExecuteNonQuery" because at the fourth character uppercase 'S' precedes
        /// lowercase 'c', which is why ExeScalar is case 0.
        /// </summary>
        public override Ice.DispatchStatus dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            int pos = System.Array.BinarySearch(all__, current__.operation, IceUtilInternal.StringUtil.OrdinalStringComparer);
            if (pos < 0)
            {
                throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
            }

            switch (pos)
            {
                case 0:
                {
                    return ExeScalar___(this, inS__, current__);
                }
                case 1:
                {
                    return ExecuteNonQuery___(this, inS__, current__);
                }
                case 2:
                {
                    return Fill___(this, inS__, current__);
                }
                case 3:
                {
                    return GetState___(this, inS__, current__);
                }
                case 4:
                {
                    return Ice.ObjectImpl.ice_id___(this, inS__, current__);
                }
                case 5:
                {
                    return Ice.ObjectImpl.ice_ids___(this, inS__, current__);
                }
                case 6:
                {
                    return Ice.ObjectImpl.ice_isA___(this, inS__, current__);
                }
                case 7:
                {
                    return Ice.ObjectImpl.ice_ping___(this, inS__, current__);
                }
            }

            // Unreachable while all__ and the switch stay in step; asserts in debug builds, then
            // throws as for an unknown operation.
            System.Diagnostics.Debug.Assert(false);
            throw new Ice.OperationNotExistException(current__.id, current__.facet, current__.operation);
        }

        /// <summary>
        /// Positions 0 to 7 must match the case labels in dispatch__, and the ordinal sort order
        /// must hold for BinarySearch.
        /// </summary>
        private static string[] all__ =
        {
            "ExeScalar",
            "ExecuteNonQuery",
            "Fill",
            "GetState",
            "ice_id",
            "ice_ids",
            "ice_isA",
            "ice_ping"
        };

        #endregion

        #endregion

        #region Marshaling support

        /// <summary>
        /// Writes the type id and an empty slice, then delegates to the base for the Ice::Object
        /// slice.
        /// </summary>
        public override void write__(IceInternal.BasicStream os__)
        {
            os__.writeTypeId(ice_staticId());
            os__.startWriteSlice();
            os__.endWriteSlice();
            base.write__(os__);
        }

        /// <summary>
        /// Skips the type id only when rid__ says it is still in the stream, then consumes the
        /// empty slice before the base reads its own.
        /// </summary>
        public override void read__(IceInternal.BasicStream is__, bool rid__)
        {
            if (rid__)
            {
                is__.readTypeId();
            }
            is__.startReadSlice();
            is__.endReadSlice();
            base.read__(is__, true);
        }

        /// <summary>
        /// The stream-API marshaling overloads always throw, so DataSvr servants cannot be written
        /// through Ice.OutputStream or read through Ice.InputStream.
        /// </summary>
        public override void write__(Ice.OutputStream outS__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type CentralControl::DataSvr was not generated with stream support";
            throw ex;
        }

        public override void read__(Ice.InputStream inS__, bool rid__)
        {
            Ice.MarshalException ex = new Ice.MarshalException();
            ex.reason = "type CentralControl::DataSvr was not generated with stream support";
            throw ex;
        }

        #endregion
    }

    // Interface and operation definitions

    #region CentralControlSvr

    public interface CentralControlSvrOperations_
    {
        /// <summary>
        /// Server-side signature including the Current for the request being dispatched.
        /// </summary>
        void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Ice.Current current__);
    }

    public interface CentralControlSvrOperationsNC_
    {
        /// <summary>
        /// Same operation without the Current, for implementations that do not need request
        /// details.
        /// </summary>
        void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen);
    }

    /// <summary>
    /// Client proxy; the overload taking a dictionary sends those key-value pairs as the request
    /// context instead of the proxy's default.
    /// </summary>
    public interface CentralControlSvrPrx : Ice.ObjectPrx
    {
        void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen);
        void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Dictionary<string, string> context__);
    }

    #endregion

    #region DataSvr

    /// <summary>
    /// Server-side signatures of the four DataSvr operations, each receiving the dispatching
    /// request's Current.
    /// </summary>
    public interface DataSvrOperations_
    {
        int ExecuteNonQuery(string strSql, Ice.Current current__);
        string ExeScalar(string strSql, Ice.Current current__);
        int Fill(string strSql, out string[][] strResultTable, Ice.Current current__);
        bool GetState(Ice.Current current__);
    }

    public interface DataSvrOperationsNC_
    {
        /// <summary>
        /// Current-free forms of the same four operations.
        /// </summary>
        int ExecuteNonQuery(string strSql);
        string ExeScalar(string strSql);
        int Fill(string strSql, out string[][] strResultTable);
        bool GetState();
    }

    /// <summary>
    /// Client proxy for DataSvr; each operation has a plain form and a form taking an explicit
    /// request context dictionary.
    /// </summary>
    public interface DataSvrPrx : Ice.ObjectPrx
    {
        int ExecuteNonQuery(string strSql);
        int ExecuteNonQuery(string strSql, Dictionary<string, string> context__);
        string ExeScalar(string strSql);
        string ExeScalar(string strSql, Dictionary<string, string> context__);
        int Fill(string strSql, out string[][] strResultTable);
        int Fill(string strSql, out string[][] strResultTable, Dictionary<string, string> context__);
        bool GetState();
        bool GetState(Dictionary<string, string> context__);
    }

    #endregion

    #region Delegate

    public interface CentralControlSvrDel_ : Ice.ObjectDel_
    {
        /// <summary>
        /// Per-invocation layer beneath the proxy; every call carries an explicit context
        /// dictionary.
        /// </summary>
        void SendSerialData(string strIp, int baudRate, byte[] bufSend, int nSendLen, int nExpectLen, out byte[] bufRecv, out int nRecvLen, Dictionary<string, string> context__);
   }

    public interface DataSvrDel_ : Ice.ObjectDel_
    {
        /// <summary>
        /// Delegate form of DataSvr's operations, each taking the request context explicitly.
        /// </summary>
        int ExecuteNonQuery(string strSql, Dictionary<string, string> context__);
        string ExeScalar(string strSql, Dictionary<string, string> context__);
        int Fill(string strSql, out string[][] strResultTable, Dictionary<string, string> context__);
        bool GetState(Dictionary<string, string> context__);
   }

    #endregion
}
