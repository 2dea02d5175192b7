/*
 * Manages open-estimate setting records keyed by a year, converting between DTOs and entities with
 * AutoMapper's static mapper and passing the entities to an injected repository. Inserts, updates
 * and deletes each run inside a TransactionScope, and the validation step opens its own scope,
 * which joins the caller's transaction rather than starting a separate one. Searches turn a
 * field-to-value dictionary into SQL filter clauses, fetch the whole matching set from the
 * repository, count it, and then page it in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using norreVel.Interface.Service;
using norreVel.Interface.Repository;
using norreVel.Domain;
using norreVel.Domain.DTOs;
using AutoMapper;

namespace norreVel.Service
{
    public class cysalinOpenEstimateSettingService: ItsbOpenEstimateSettingService
    {
        /// <summary>
        /// The only data source for every method; set once by the constructor.
        /// </summary>
        private ItsbOpenEstimateSettingRepository _cysalinOpenEstimateSettingRepository;

        public cysalinOpenEstimateSettingService(ItsbOpenEstimateSettingRepository cysalinOpenEstimateSettingRepository) 
        {
            _cysalinOpenEstimateSettingRepository = cysalinOpenEstimateSettingRepository;
        }

        public int NewData(cysalinOpenEstimateSettingDTO pDataModel) 
        {
            // If the scope is disposed without Complete, for example when validation or the insert
            // throws, the ambient transaction rolls back.
            using (TransactionScope scope = new TransactionScope())
            {
                int pRet = 0;
                try
                {
                    // A null DTO skips validation and the insert, so the method returns 0 and
                    // still completes the empty transaction.
                    if (pDataModel != null)
                    {
                        // Runs before mapping, so a DTO whose year is 0 throws before anything
                        // reaches the repository.
                        CheckDataBeforeSave(pDataModel);
                        var cysalinOpenEstimateSetting = Mapper.Map<cysalinOpenEstimateSetting>(pDataModel);
                        pRet += _cysalinOpenEstimateSettingRepository.InsertData(cysalinOpenEstimateSetting);
                        CheckDataAfterSave(pDataModel);
                    }
                    // Reached only when no exception was thrown, so the insert commits only after
                    // validation and the after-save hook both succeed.
                    scope.Complete();
                }
                catch (Exception)
                {
                    // Rethrows with the original stack trace, and the scope then rolls back as it
                    // is disposed.
                    throw;
                }

                return pRet;
            }
        }

        public int EditData(cysalinOpenEstimateSettingDTO pDataModel, int ptsbYearOld)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                int pRet = 0;
                try
                {
                    if (string.IsNullOrEmpty(ptsbYearOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbYearOld");
                    }
                    // Finds the stored row by the old year, not by the DTO's year, so the DTO can
                    // carry a new year value that is mapped onto the found entity.
                    var cysalinOpenEstimateSetting = _cysalinOpenEstimateSettingRepository.SelectData(new cysalinOpenEstimateSetting { cysalinYear = ptsbYearOld }).FirstOrDefault();
                    // When no row has the old year, nothing is updated and the method returns 0
                    // instead of throwing.
                    if (pDataModel != null && cysalinOpenEstimateSetting != null)
                    {
                        CheckDataBeforeSave(pDataModel);
                        // Copies the DTO's values onto the entity loaded above instead of creating
                        // a new one, so the repository updates that loaded record.
                        Mapper.Map(pDataModel, cysalinOpenEstimateSetting);
                        pRet += _cysalinOpenEstimateSettingRepository.UpdateData(cysalinOpenEstimateSetting);
                        CheckDataAfterSave(pDataModel);
                    }
                    scope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
               
                return pRet;
            }
        }

        public void CheckDataBeforeSave(cysalinOpenEstimateSettingDTO pDataModel)
        {
            // With the default Required option, this scope joins the transaction opened by NewData
            // or EditData, so a throw here aborts the outer work.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    string strMsg = string.Empty;
                    // Numbers the messages so that several failures read as a list, one per line.
                    int iCnt = 1;
                    if (pDataModel.cysalinYear == 0)
                    {
                        // With a year of 0 the message becomes "1. cysalinYear不得為空！"; later
                        // failures would be placed after a newline.
                        strMsg += (!string.IsNullOrEmpty(strMsg) ? Environment.NewLine : string.Empty) + string.Format("{0}. cysalinYear不得為空！", iCnt.ToString());
                        iCnt += 1;
                    }
                   
                    if (!string.IsNullOrEmpty(strMsg))
                    {
                        // All collected messages are raised together in a single exception.
                        throw new Exception(strMsg);
                    }
                    scope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Called after each insert or update while the caller's transaction is still open; the
        /// body is empty.
        /// </summary>
        public void CheckDataAfterSave(cysalinOpenEstimateSettingDTO pDataModel)
        {
        }

        /// <summary>
        /// 查詢資料
        /// </summary>
        /// <param name="pSearchValue">Key:欄位名稱(屬性),Value:搜尋條件</param>
        /// <param name="pPageIndex">第幾頁(Based 0)</param>
        /// <param name="pPageSize">每頁顯示幾筆</param>
        /// <param name="pTotalCount">要取得的總筆數</param>
        /// <returns></returns>
        public IEnumerable<cysalinOpenEstimateSettingDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // An empty string here means no filter at all.
            string strSearchFilter = GetSearchFilterSQL(pSearchValue);

            // The full filtered result comes back from the repository; paging below happens in
            // memory.
            var cysalinOpenEstimateSetting = _cysalinOpenEstimateSettingRepository.SelectAnyData("", strSearchFilter, pORDER, null);
            // Counts before paging, so pTotalCount is the number of matching rows, not the size of
            // the returned page.
            pTotalCount = cysalinOpenEstimateSetting.Count();
            // The page index is zero-based: with index 2 and size 10, rows 1 to 20 are skipped and
            // rows 21 to 30 are returned.
            cysalinOpenEstimateSetting = cysalinOpenEstimateSetting.Skip(pPageIndex * pPageSize).Take(pPageSize);

            return Mapper.Map<IEnumerable<cysalinOpenEstimateSettingDTO>>(cysalinOpenEstimateSetting);
        }

        public IEnumerable<cysalinOpenEstimateSettingDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Uses the default order of descending year, so the newest year comes first.
            return SelectDataWithSearchByPage(pSearchValue, "A.cysalinYear  DESC", pPageIndex, pPageSize, out pTotalCount);
        }

        /// <summary>
        /// 回傳where 語法
        /// </summary>
        /// <param name="pSearchValue">Key:欄位名稱(屬性),Value:搜尋條件</param>
        /// <returns></returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            // Each clause begins with AND and ends with a newline, so clauses chain; a null or
            // empty dictionary, or one with no known keys or only empty values, returns an empty
            // string.
            string strSearchFilterSQL = "";

            string pName = "";
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                pName = "cysalinYear";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    // Single quotes in the value are doubled so that the value stays inside the
                    // SQL string literal; matching is a substring LIKE, so a value of 11 also
                    // matches 111.
                    strSearchFilterSQL += "AND A.cysalinYear LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "cysalinMidYStart";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.cysalinMidYStart LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "cysalinMidYEnd";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.cysalinMidYEnd LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "cysalinLastYStart";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.cysalinLastYStart LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "cysalinLastYEnd";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.cysalinLastYEnd LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "IsOpenEstimate";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.IsOpenEstimate LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
                pName = "IsMidOrLast";
                if (pSearchValue.ContainsKey(pName) && !string.IsNullOrEmpty(pSearchValue[pName]))
                {
                    strSearchFilterSQL += "AND A.IsMidOrLast LIKE '%" + pSearchValue[pName].Replace("'", "''") + "%' " + Environment.NewLine;
                }
            }
            return strSearchFilterSQL;
        }

        /// <summary>
        /// 查詢所有資料
        /// </summary>
        /// <returns></returns>
        public IEnumerable<cysalinOpenEstimateSettingDTO> SelectAllData()
        {
            // Empty arguments ask the repository for every row with no filter or order.
            return Mapper.Map<IEnumerable<cysalinOpenEstimateSettingDTO>>(_cysalinOpenEstimateSettingRepository.SelectAnyData("", "", "", null));
        }

        /// <summary>
        /// 用key值查詢資料
        /// </summary>
        /// <param name="ptsbYear"></param>
        /// <returns></returns>
        public IEnumerable<cysalinOpenEstimateSettingDTO> SelectDataByKeys(int ptsbYear)
        {
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }

            // Only the year is set on the probe entity, so the repository looks up rows by that
            // year.
            var cysalinOpenEstimateSetting = _cysalinOpenEstimateSettingRepository.SelectData(new cysalinOpenEstimateSetting { cysalinYear = ptsbYear });

            return Mapper.Map<IEnumerable<cysalinOpenEstimateSettingDTO>>(cysalinOpenEstimateSetting);
        }

        /// <summary>
        /// 用key值刪除資料
        /// </summary>
        /// <param name="ptsbYear"></param>
        /// <returns></returns>
        public int DeleteDataByKeys(int ptsbYear)
        {
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }

            using (TransactionScope scope = new TransactionScope())
            {
                int pRet = 0;
                try
                {
                    // Deletes by the given year inside the transaction; the repository's return
                    // value is passed straight back to the caller.
                    pRet = _cysalinOpenEstimateSettingRepository.DeleteData(new cysalinOpenEstimateSetting { cysalinYear = ptsbYear });
                    scope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }

                return pRet;
            }
        }
       
    }
}
