/*
 * Tests the service layer against a new database for each test. xUnit builds a new instance per
 * test, so the field initializer runs Db.Create again and the repository and service wrap that new
 * file. AutoMapper is set up once, in the static constructor, with the settings profile. Dispose
 * disposes the repository after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using norreVel.Biz;
using norreVel.Domain.DTOs;
using norreVel.Interface.AutoMapperProfile;
using norreVel.Repository;
using norreVel.Service;
using Xunit;

namespace norreVel.Tests
{
    public class ServiceTests : IDisposable
    {
        static ServiceTests()
        {
            Mapper.Initialize(cfg => cfg.AddProfile<cysalinOpenEstimateSettingProfile>());
        }

        private readonly string _connectionString = Db.Create();
        private readonly cysalinOpenEstimateSettingRepository _repository;
        private readonly cysalinOpenEstimateSettingService _service;

        public ServiceTests()
        {
            _repository = new cysalinOpenEstimateSettingRepository(_connectionString, Db.Provider);
            _service = new cysalinOpenEstimateSettingService(_repository);
        }

        public void Dispose() => _repository.Dispose();

        private void Add(params int[] years)
        {
            foreach (int year in years)
            {
                // Only the year, the mid-year start and IsOpenEstimate are set, so the other
                // columns are stored as null.
                _service.NewData(new cysalinOpenEstimateSettingDTO { cysalinYear = year, cysalinMidYStart = new DateTime(year, 6, 15), IsOpenEstimate = "Y" });
            }
        }

        [Fact]
        public void NewDataIsSelectedByKeyAsStored()
        {
            Assert.Equal(1, _service.NewData(new cysalinOpenEstimateSettingDTO { cysalinYear = 2024, cysalinMidYStart = new DateTime(2024, 6, 15), cysalinLastYEnd = new DateTime(2024, 12, 31), IsOpenEstimate = "Y", IsMidOrLast = "M" }));

            var row = _service.SelectDataByKeys(2024).Single();
            Assert.Equal(new DateTime(2024, 6, 15), row.cysalinMidYStart);
            Assert.Equal(new DateTime(2024, 12, 31), row.cysalinLastYEnd);
            Assert.Null(row.cysalinMidYEnd);
            Assert.Equal("Y", row.IsOpenEstimate);
            Assert.Equal("M", row.IsMidOrLast);

            // A DTO with no year is expected to throw, and the Single check after it shows that
            // nothing was stored.
            Assert.Throws<Exception>(() => _service.NewData(new cysalinOpenEstimateSettingDTO { IsOpenEstimate = "Y" }));
            Assert.Single(_service.SelectAllData());
        }

        [Fact]
        public void EditDataUpdatesAStoredYearOnly()
        {
            Add(2024);

            // The DTO's values replace the stored ones, so the mid-year start, which this DTO
            // doesn't set, reads back null.
            Assert.Equal(1, _service.EditData(new cysalinOpenEstimateSettingDTO { cysalinYear = 2024, cysalinMidYEnd = new DateTime(2024, 6, 25), IsOpenEstimate = "N" }, 2024));
            var row = _service.SelectDataByKeys(2024).Single();
            Assert.Equal(new DateTime(2024, 6, 25), row.cysalinMidYEnd);
            Assert.Null(row.cysalinMidYStart);
            Assert.Equal("N", row.IsOpenEstimate);

            // Editing a year that is not stored changes 0 rows and inserts none.
            Assert.Equal(0, _service.EditData(new cysalinOpenEstimateSettingDTO { cysalinYear = 2030 }, 2030));
            Assert.Single(_service.SelectAllData());
        }

        [Fact]
        public void SelectDataWithSearchByPageFiltersOrdersAndPages()
        {
            Add(2021, 2022, 2023, 2024, 2025, 2120);

            // The filter "202" matches 2021 to 2025 but not 2120, so the total is 5. Years come
            // newest first, so page index 1 of size 2 is the second page: 2025, 2024 | 2023, 2022.
            var page = _service.SelectDataWithSearchByPage(new Dictionary<string, string> { { "cysalinYear", "202" } }, 1, 2, out int total);

            Assert.Equal(5, total);
            Assert.Equal(new[] { 2023, 2022 }, page.Select(r => r.cysalinYear));
        }

        [Fact]
        public void SelectAllDataReturnsEveryYear()
        {
            Add(2024, 2023);

            // The years were added as 2024 then 2023, and they are expected back in ascending
            // order.
            Assert.Equal(new[] { 2023, 2024 }, _service.SelectAllData().Select(r => r.cysalinYear));
        }

        [Fact]
        public void DeleteDataByKeysRemovesOnlyThatYear()
        {
            Add(2023, 2024);

            Assert.Equal(1, _service.DeleteDataByKeys(2024));
            Assert.Equal(new[] { 2023 }, _service.SelectAllData().Select(r => r.cysalinYear));
        }

        [Fact]
        public void GetSystemNoIsOneOnAnEmptyTableThenMaxPlusOne()
        {
            var biz = new norreVelBase01();
            // An empty cysalinPayeeGroupName gives 1. After rows 3 and 7 are added, it gives 7 + 1
            // = 8.
            Assert.Equal(1, biz.getSystemNo(113, _connectionString));

            Db.Execute(_connectionString, "INSERT INTO cysalinPayeeGroupName VALUES (3, 'A'); INSERT INTO cysalinPayeeGroupName VALUES (7, 'B');");
            Assert.Equal(8, biz.getSystemNo(113, _connectionString));
        }
    }
}
