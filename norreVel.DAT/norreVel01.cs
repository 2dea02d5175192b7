using System;
using System.Data.SqlClient;
//====================
//参照セットの設定
//====================

namespace norreVel.DAT
{
    //========================
    //norreVel01
    //========================
    public class norreVel01
    {
        //---------------------
        //連番を取得
        //---------------------
        public int getSystemNo(string tmpConnectionTxt)
        {
            SqlConnection Sqlcon = new SqlConnection(tmpConnectionTxt);
            // Opened outside the try, so a failed Open throws without reaching the finally Close.
            Sqlcon.Open();
            
            try 
            {
                string sSQL;
                // The result is MAX plus one; e.g. a stored maximum of 7 gives 8.
                sSQL = "SELECT Max(cysalinPayeeGroupNo) as MaxNo FROM [dbo].[cysalinPayeeGroupName]";

                using (SqlCommand Sqlcom = new SqlCommand(sSQL, Sqlcon))
                {
                    using (SqlDataReader dataReader = Sqlcom.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // MAX over an empty table yields one row holding NULL, not zero rows,
                            // so this check is what makes an empty table fall through to return 1.
                            if (!dataReader[0].Equals(System.DBNull.Value))
                            {

                                //戻り値
                                return Convert.ToInt32(dataReader["MaxNo"].ToString()) + 1;
                            }
                        }
                    }

                    //戻り値
                    return 1;
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every return and rethrow, so the connection is closed on all paths.
                Sqlcon.Close();
            }
        }
    }
}
