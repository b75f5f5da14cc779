// Stand-in for the DataSvr server: serves CentralControl.DataSvr as DataSvrWeb and DataSvrEtah on
// the Ice stand-in and runs the SQL it receives on a SQLite database, made from schema.sql when new.
// Usage: mono DataSvrServer.exe [database file] [port]
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DataSvrServer
{
    public class DataSvrI : CentralControl.DataSvrDisp_
    {
        private readonly SqliteConnection conn_;

        public DataSvrI(string dbFile)
        {
            bool isNew = !File.Exists(dbFile);
            conn_ = new SqliteConnection("Data Source=" + dbFile);
            conn_.Open();
            if (isNew)
            {
                ExecuteNonQuery(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            }
        }

        // The callers write SQL Server's SQL: SQLite takes no FROM naming an UPDATE's own target
        private SqliteCommand command(string strSql)
        {
            strSql = Regex.Replace(strSql, @"^(\s*update\s+(\w+)\s+set\s.*?)\s+from\s+\2(\s+where\b|\s*$)", "$1$3",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return new SqliteCommand(strSql, conn_);
        }

        public override int ExecuteNonQuery(string strSql, Ice.Current current__)
        {
            lock (conn_)
            {
                using (SqliteCommand cmd = command(strSql))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        public override string ExeScalar(string strSql, Ice.Current current__)
        {
            lock (conn_)
            {
                using (SqliteCommand cmd = command(strSql))
                {
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
        }

        // Row 0 holds the column names; gives the number of data rows
        public override int Fill(string strSql, out string[][] strResultTable, Ice.Current current__)
        {
            List<string[]> rows = new List<string[]>();
            lock (conn_)
            {
                using (SqliteCommand cmd = command(strSql))
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    string[] names = new string[reader.FieldCount];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = reader.GetName(i);
                    }
                    rows.Add(names);
                    while (reader.Read())
                    {
                        string[] row = new string[names.Length];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = Convert.ToString(reader[i]);
                        }
                        rows.Add(row);
                    }
                }
            }
            strResultTable = rows.ToArray();
            return rows.Count - 1;
        }

        public override bool GetState(Ice.Current current__)
        {
            return conn_.State == ConnectionState.Open;
        }

        public static Ice.Communicator Start(string dbFile, string endpoints)
        {
            Ice.Communicator ic = Ice.Util.initialize();
            Ice.ObjectAdapter adapter = ic.createObjectAdapterWithEndpoints("DataSvr", endpoints);
            DataSvrI servant = new DataSvrI(dbFile);
            adapter.add(servant, Miredex.DataSvr.DataSvr.DATASVR_WEB);
            adapter.add(servant, Miredex.DataSvr.DataSvr.DATASVR_ETAH);
            adapter.activate();
            return ic;
        }

        public static void Main(string[] args)
        {
            string endpoints = "tcp -p " + (args.Length > 1 ? args[1] : "11131");
            Ice.Communicator ic = Start(args.Length > 0 ? args[0] : "DataSvr.db3", endpoints);
            Console.WriteLine("DataSvr stand-in on " + endpoints);
            ic.waitForShutdown();
        }
    }
}
