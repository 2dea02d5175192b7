/*
 * Declares access to cysalinOpenEstimateSetting rows: each call takes a row whose values feed the
 * query, SelectAnyData also takes select, filter and order text, and the writes return an int.
 */
using System.Collections.Generic;
using norreVel.Domain;

namespace norreVel.Interface.Repository
{
    public interface ItsbOpenEstimateSettingRepository
    {
        IEnumerable<cysalinOpenEstimateSetting> SelectData(cysalinOpenEstimateSetting pData);

        IEnumerable<cysalinOpenEstimateSetting> SelectAnyData(string pSELECT, string pWHERE, string pORDER, cysalinOpenEstimateSetting pData);

        int InsertData(cysalinOpenEstimateSetting pData);

        int UpdateData(cysalinOpenEstimateSetting pData);

        int DeleteData(cysalinOpenEstimateSetting pData);
    }
}
