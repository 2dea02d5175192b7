/*
 * Buffers the page's changes to cysalinOpenEstimateSetting and writes them on Save through one
 * repository, and so over one connection. Rows read by getData are remembered for update, and rows
 * given to Add are queued for insert. After Save, the inserted rows join the read ones, so a later
 * Save updates them instead of inserting them again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using norreVel.Domain;
using norreVel.Repository;

namespace DBModel
{
    /// <summary>
    /// The page's access to cysalinOpenEstimateSetting: Save inserts the rows queued by Add and
    /// updates the rows that getData read.
    /// </summary>
    public class cysalinOpenEstimateSettingDAO : IDisposable
    {
        /// <summary>
        /// Disposing the DAO disposes this repository and closes its connection.
        /// </summary>
        private readonly cysalinOpenEstimateSettingRepository _repository;
        /// <summary>
        /// A year read twice is held here twice and is updated once for each entry.
        /// </summary>
        private readonly List<cysalinOpenEstimateSetting> _read = new List<cysalinOpenEstimateSetting>();
        private readonly List<cysalinOpenEstimateSetting> _added = new List<cysalinOpenEstimateSetting>();

        public cysalinOpenEstimateSettingDAO()
        {
            // The "norreVel" entry gives both the connection string and the provider name that
            // picks the ADO.NET factory.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["norreVel"];
            _repository = new cysalinOpenEstimateSettingRepository(setting.ConnectionString, setting.ProviderName);
        }

        /// <summary>The year's row, or null when it has none.</summary>
        public cysalinOpenEstimateSetting getData(int pYear)
        {
            // Only cysalinYear is set, so every other parameter is bound as NULL. Only the first
            // row found is kept.
            var data = _repository.SelectData(new cysalinOpenEstimateSetting { cysalinYear = pYear }).FirstOrDefault();
            if (data != null)
            {
                _read.Add(data);
            }
            return data;
        }

        public void Add(cysalinOpenEstimateSetting pData)
        {
            _added.Add(pData);
        }

        public void Save()
        {
            // Inserts run before updates. If a call throws, Save stops there and neither list is
            // changed.
            _added.ForEach(data => _repository.InsertData(data));
            _read.ForEach(data => _repository.UpdateData(data));
            // Added rows move to _read, so the next Save updates them.
            _read.AddRange(_added);
            _added.Clear();
        }

        public void Dispose()
        {
            _repository.Dispose();
        }
    }
}
