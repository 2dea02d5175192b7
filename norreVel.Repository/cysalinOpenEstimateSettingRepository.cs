/*******************************************************************************
*
*   檔名:		cysalinOpenEstimateSettingRepository.cs
*   描述:		T-自提率年度公開設定(cysalinOpenEstimateSetting)-T4資料存取層(.cs部份)
*
*   產生器版本:	v2.1.03 20130822
*   產生日期:	8/28/2013 9:44:47 AM
*
*******************************************************************************/

using Core.Repository;
using MyLibrary;
using System;
using norreVel.Domain;
using norreVel.Interface.Repository;

namespace norreVel.Repository
{
	/// <summary>
	/// Holds one record per cysalinYear, keyed by year in every statement below.
	/// </summary>
	public class cysalinOpenEstimateSettingRepository : GenericADORepository<cysalinOpenEstimateSetting>, ItsbOpenEstimateSettingRepository, IDisposable
	{
		public cysalinOpenEstimateSettingRepository(string pConnectionString, string pProviderName)
		: base(pConnectionString, pProviderName)
		{
		}

		//===============================================================================================================
		protected override string SelectSQL()
		{
			// Passing NULL for @cysalinYear returns every year; a value returns only that year.
			// TOP 100 PERCENT lets the ORDER BY stand if this text is wrapped as a subquery or
			// view.
			string xSQL = @"
SELECT TOP 100 PERCENT *
    FROM cysalinOpenEstimateSetting A
    WHERE 1 = 1
    --AND (A.{@Key} = @{@Key} OR {@Key} IS NULL)
	AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)

    ORDER BY  A.cysalinYear             --A.{@Key}
";
			return xSQL;
		}
		//===============================================================================================================
		protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
		{
			string xSQL = @"
SELECT TOP 100 PERCENT *
    FROM cysalinOpenEstimateSetting A
    WHERE 1 = 1
    ORDER BY   A.cysalinYear       
";
			// The fixed text is only a base; SelectExtension applies the caller's select list,
			// filter and ordering.
			return xSQL.SelectExtension(pSELECT, pWHERE, pORDER);
		}
		//===============================================================================================================
		protected override string InsertSQL()
		{
			string xSQL = @"
INSERT INTO cysalinOpenEstimateSetting
    ( cysalinYear,
cysalinMidYStart,
cysalinMidYEnd,
cysalinLastYStart,
cysalinLastYEnd,
IsOpenEstimate,
IsMidOrLast
)
VALUES
    (@cysalinYear,
@cysalinMidYStart,
@cysalinMidYEnd,
@cysalinLastYStart,
@cysalinLastYEnd,
@IsOpenEstimate,
@IsMidOrLast
)
";
			return xSQL;
		}
		//===============================================================================================================
		protected override string DeleteSQL(String pWHERE)
		{
			// With @cysalinYear NULL the filter matches every row, so this deletes the whole table
			// unless DeleteSqlExtension narrows it with pWHERE; always bind a year for a
			// single-row delete.
			string xSQL = @"
DELETE A
    FROM cysalinOpenEstimateSetting A
    WHERE 1 = 1
	AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)

";
			return xSQL.DeleteSqlExtension(pWHERE);
		}
		//===============================================================================================================
		protected override string UpdateSQL(string pSET, string pWHERE)
		{
			// cysalinYear is both set and matched from the same parameter, so this statement
			// cannot move a record to another year; with @cysalinYear NULL every row receives the
			// same values.
			string xSQL = @"
UPDATE A
    SET cysalinYear = @cysalinYear,
cysalinMidYStart = @cysalinMidYStart,
cysalinMidYEnd = @cysalinMidYEnd,
cysalinLastYStart = @cysalinLastYStart,
cysalinLastYEnd = @cysalinLastYEnd,
IsOpenEstimate = @IsOpenEstimate,
IsMidOrLast = @IsMidOrLast

    FROM cysalinOpenEstimateSetting A
    WHERE 1 = 1
	AND (A.cysalinYear = @cysalinYear OR @cysalinYear IS NULL)

";
			return xSQL.UpdateSqlExtension(pSET, pWHERE);
		}
		//===============================================================================================================
    }
}
