using System;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace AnyMail3
{
    class DB
    {
        static string DBname = "maildb3.fdb";
        private string dbpath = "";


        public DB(string apppath)
        {
            dbpath = apppath;
        }

        public FbConnection DBopen()
        {
            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            // Embedded runs the database engine inside this process, so no separate server is
            // needed. The file name is joined to apppath with the platform's separator.
            cs.ServerType = FbServerType.Embedded;
            cs.UserID = "SYSDBA";
            cs.Database = System.IO.Path.Combine(dbpath, DBname);
            cs.Charset = "UNICODE_FSS";
            FbConnection myconnecion = new FbConnection(cs.ToString());
            try
            {
                myconnecion.Open();

            }
            catch (Exception)
            {
                // Any open failure yields null, so callers must check for null before use.
                myconnecion = null;
            }

            return myconnecion;
        }
        

    }
}
