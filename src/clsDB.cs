/*
 * Builds database access objects from a connection string in application settings. When
 * Program.InDevelopment is true it switches to the development entry, and it also offers a probe
 * that reports whether that database can be opened.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace Template1
{
    class clsDB
    {
        public clsADO ADO()
        {
            string connectiontext = ConfigurationManager.AppSettings["ConnectionString"].ToString();

            if (Program.InDevelopment == true)
                connectiontext = ConfigurationManager.AppSettings["inventodev"].ToString();


            return new clsADO(connectiontext);
        }

        /// <summary>
        /// Returns true only if a connection opens and closes. A missing setting or any failure to
        /// open is caught and yields false.
        /// </summary>
        public static bool checkConncetion(string flag)
        {
            try
            {

                string connectiontext = ConfigurationManager.AppSettings["ConnectionString"].ToString();

                if(Program.InDevelopment == true)
                    connectiontext = ConfigurationManager.AppSettings["inventodev"].ToString();

                SqlConnection conn = new SqlConnection(connectiontext);
                conn.Open();
                conn.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
