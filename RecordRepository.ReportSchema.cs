/*
 * Installs report-related schema and seed rows on a caller-supplied connection by running SQL
 * texts looked up by integer id through ResourceStore, in a fixed order, mixed with parameterized
 * inserts and tag and report creation. ExecuteSqlStatement is the shared step: it runs one
 * statement and turns non-critical failures into an InternalError, so the callers can stop at the
 * first failing script and return its error. InstallPeriodSchema creates five tier group tags and
 * attaches period reports to each. InstallReportSchema inserts a default report, reads its
 * identity back and feeds that id into later statements, then builds a sixth-tier group and a
 * year-report group. Every command created here uses a ConnectionScope wrapping the given
 * connection with null as its second argument.
 */
using System;
using System.Data.Common;
using System.Linq;
using TortaRo.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Runs one non-query and reports the outcome as a value. Success gives NoError with a null
    /// exception, and an ordinary failure gives ExecuteNonQueryError carrying the caught exception.
    /// Exceptions the database object classifies as critical are rethrown, so callers receive those
    /// as exceptions rather than as results. The command is disposed by the using block on every
    /// path.
    /// </summary>
    private InternalError ExecuteSqlStatement(DbConnection c, string query)
    {
        using (var cmd = this.database.CreateCommand(new ConnectionScope(c, null), query))
        {
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (this.database.IsCriticalException(e))
                {
                    // A bare throw keeps the original exception and its stack trace intact for the
                    // caller.
                    throw;
                }
                return new InternalError(DatabaseErrorCode.ExecuteNonQueryError, e);
            }
        }
        // Callers test this with HasError, so the NoError code is what lets their script loops
        // move on to the next id.
        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Runs 53 scripts in array order, then creates group tags for the fourth, second, fifth, third
    /// and first tiers, in that order, with period reports under each, and finishes with one more
    /// script. A failing script or tag insert returns its error at once, so nothing after it runs.
    /// </summary>
    private InternalError InstallPeriodSchema(DbConnection e)
    {
        InternalError err = null;
        // Array order is execution order. If a script fails, every later id, all tag and report
        // creation and the closing script are skipped.
        foreach (int scriptId in new[]
        {
            -415675570, -415675499, -415675764, -415672915, -415673247, -415673290,
            -415673211, -415672489, -415672537, -415672321, -415672643, -415674266,
            -415673480, -415673651, -415673610, -415671030, -415670850, -415671281,
            -415671090, -415671137, -415670436, -415670515, -415670471, -415670294,
            -415670365, -415670747, -415671997, -415671867, -415671921, -415672284,
            -415672084, -415672162, -415671473, -415671433, -415671492, -415671315,
            -415671379, -415671704, -415671792, -415685360, -415685444, -415684706,
            -415684990, -415686584, -415686482, -415685660, -415685947, -415683311,
            -415683472, -415682738, -415682647, -415682930, -415684119
        })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        // One scope object is reused for every tag insert and report build that follows.
        ConnectionScope sc = new ConnectionScope(e, null);
        // The entry has id 0, a null byte array, the localized group name and null. The returned
        // res is error-checked and then passed into each BuildPeriodReport call for this group.
        var res = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.FourthTierGroupName(), null), sc);
        if (res.HasError())
        {
            // The tag result's code and exception are copied into a new InternalError so the
            // method keeps a single return type.
            return new InternalError(res.GetErrorCode(), res.GetException());
        }

        // The fourth-tier group gets month, date and range entries, all with false as the flag
        // argument. Unlike the later groups, it has no entry that pairs true with
        // PeriodType.DateRange.
        this.BuildPeriodReport(sc, res, UiResources.FourthTierMonthName(), UiResources.FourthTierMonthDescription(), DataTier.Fourth, false, PeriodType.Month);
        this.BuildPeriodReport(sc, res, UiResources.FourthTierDateName(), UiResources.FourthTierDateDescription(), DataTier.Fourth, false, PeriodType.Date);
        this.BuildPeriodReport(sc, res, UiResources.FourthTierRangeName(), UiResources.FourthTierRangeDescription(), DataTier.Fourth, false, PeriodType.DateRange);

        var res1 = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.SecondTierGroupName(), null), sc);
        if (res1.HasError())
        {
            return new InternalError(res1.GetErrorCode(), res1.GetException());
        }

        this.BuildPeriodReport(sc, res1, UiResources.SecondTierMonthName(), UiResources.SecondTierMonthDescription(), DataTier.Second, false, PeriodType.Month);
        this.BuildPeriodReport(sc, res1, UiResources.SecondTierCumulativeName(), UiResources.SecondTierCumulativeDescription(), DataTier.Second, true, PeriodType.DateRange);
        this.BuildPeriodReport(sc, res1, UiResources.SecondTierDateName(), UiResources.SecondTierDateDescription(), DataTier.Second, false, PeriodType.Date);
        this.BuildPeriodReport(sc, res1, UiResources.SecondTierRangeName(), UiResources.SecondTierRangeDescription(), DataTier.Second, false, PeriodType.DateRange);

        var res2 = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.FifthTierGroupName(), null), sc);
        if (res2.HasError())
        {
            return new InternalError(res2.GetErrorCode(), res2.GetException());
        }

        this.BuildPeriodReport(sc, res2, UiResources.FifthTierMonthName(), UiResources.FifthTierMonthDescription(), DataTier.Fifth, false, PeriodType.Month);
        this.BuildPeriodReport(sc, res2, UiResources.FifthTierCumulativeName(), UiResources.FifthTierCumulativeDescription(), DataTier.Fifth, true, PeriodType.DateRange);
        this.BuildPeriodReport(sc, res2, UiResources.FifthTierDateName(), UiResources.FifthTierDateDescription(), DataTier.Fifth, false, PeriodType.Date);
        this.BuildPeriodReport(sc, res2, UiResources.FifthTierRangeName(), UiResources.FifthTierRangeDescription(), DataTier.Fifth, false, PeriodType.DateRange);

        var res3 = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.ThirdTierGroupName(), null), sc);
        if (res3.HasError())
        {
            return new InternalError(res3.GetErrorCode(), res3.GetException());
        }

        this.BuildPeriodReport(sc, res3, UiResources.ThirdTierMonthName(), UiResources.ThirdTierMonthDescription(), DataTier.Third, false, PeriodType.Month);
        this.BuildPeriodReport(sc, res3, UiResources.ThirdTierCumulativeName(), UiResources.ThirdTierCumulativeDescription(), DataTier.Third, true, PeriodType.DateRange);
        this.BuildPeriodReport(sc, res3, UiResources.ThirdTierDateName(), UiResources.ThirdTierDateDescription(), DataTier.Third, false, PeriodType.Date);
        this.BuildPeriodReport(sc, res3, UiResources.ThirdTierRangeName(), UiResources.ThirdTierRangeDescription(), DataTier.Third, false, PeriodType.DateRange);

        var res4 = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.FirstTierGroupName(), null), sc);
        if (res4.HasError())
        {
            return new InternalError(res4.GetErrorCode(), res4.GetException());
        }

        this.BuildPeriodReport(sc, res4, UiResources.FirstTierMonthName(), UiResources.FirstTierMonthDescription(), DataTier.First, false, PeriodType.Month);
        this.BuildPeriodReport(sc, res4, UiResources.FirstTierCumulativeName(), UiResources.FirstTierCumulativeDescription(), DataTier.First, true, PeriodType.DateRange);
        this.BuildPeriodReport(sc, res4, UiResources.FirstTierDateName(), UiResources.FirstTierDateDescription(), DataTier.First, false, PeriodType.Date);
        this.BuildPeriodReport(sc, res4, UiResources.FirstTierRangeName(), UiResources.FirstTierRangeDescription(), DataTier.First, false, PeriodType.DateRange);

        // This closing script runs only after all five groups and their reports have been issued.
        err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(-415684560));
        if (err.HasError())
        {
            return err;
        }

        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Executes the report setup in a strict order. It runs two scripts and inserts the default
    /// report, then reads that report's identity. The id is bound into three inserts and formatted
    /// into one statement, with script batches in between. The method then runs 51 more scripts and
    /// builds the sixth-tier and year-report groups, checking each result, before six closing
    /// scripts. The first failure of any kind returns immediately.
    /// </summary>
    private InternalError InstallReportSchema(DbConnection e)
    {
        InternalError err = null;
        foreach (int scriptId in new[] { -415684475, -415683703 })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        // This step does not go through ExecuteSqlStatement, which takes no parameters and would
        // report ExecuteNonQueryError rather than InsertError. Here the resolved parameter name is
        // bound to the localized default report name.
        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), ResourceStore.ResolveString(-415681206)))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415738561), UiResources.DefaultReportName());
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.InsertError, ex);
            }
        }

        int reportId = 0;
        // The identity query runs as a separate command on the same connection, so it must come
        // directly after the insert whose id it is meant to return.
        string identityQuery = ResourceStore.ResolveString(-415516168);
        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), identityQuery))
        {
            try
            {
                // ExecuteScalar yields null when the query returns no row, and
                // Convert.ToInt32(null) gives 0, so 0 would reach the later inserts. A DBNull
                // result instead throws InvalidCastException, which is returned as
                // GetIdentityError.
                reportId = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.GetIdentityError, ex);
            }
        }

        // This script runs between reading the id and the first insert that uses it.
        err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(-415681237));
        if (err.HasError())
        {
            return err;
        }

        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), ResourceStore.ResolveString(-415681089)))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415741209), reportId);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.InsertError, ex);
            }
        }

        foreach (int scriptId in new[] { -415681436, -415681497 })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), ResourceStore.ResolveString(-415681367)))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415741209), reportId);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.InsertError, ex);
            }
        }

        // A single script separates the second and third id-based inserts.
        err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(-415680675));
        if (err.HasError())
        {
            return err;
        }

        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), ResourceStore.ResolveString(-415680594)))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415665800), reportId);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.InsertError, ex);
            }
        }

        // Three scripts run before the statement that embeds reportId as text.
        foreach (int scriptId in new[] { -415680899, -415680985, -415680773 })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        string updateQuery = ResourceStore.ResolveString(-415682074);
        // string.Format substitutes reportId's text into the resolved format string, so an id of
        // 42 is inserted as "42". No parameter is bound to this command. A FormatException from a
        // malformed format string is raised before the try block, so it propagates instead of
        // becoming an InternalError.
        updateQuery = string.Format(updateQuery, reportId.ToString());
        using (var cmd = this.database.CreateCommand(new ConnectionScope(e, null), updateQuery))
        {
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                {
                    throw;
                }
                return new InternalError(DatabaseErrorCode.InsertError, ex);
            }
        }

        // Runs 51 scripts in array order. The first failure returns its error, and the tag and
        // report creation below is skipped.
        foreach (int scriptId in new[]
        {
            -415682441, -415682509, -415682421, -415681699, -415681763, -415681571,
            -415681639, -415681963, -415682027, -415681835, -415681875, -415679131,
            -415679198, -415678977, -415679052, -415679375, -415679288, -415679353,
            -415678634, -415678683, -415678510, -415678561, -415678897, -415678965,
            -415678928, -415678723, -415678803, -415680151, -415680209, -415693658,
            -415694602, -415691441, -415691511, -415691466, -415691272, -415691360,
            -415691675, -415691758, -415691564, -415691624, -415690919, -415691006,
            -415690816, -415690851, -415691180, -415691220, -415691039, -415691077,
            -415692533, -415692697, -415691953
        })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        ConnectionScope sc = new ConnectionScope(e, null);
        // The sixth-tier group gets its own tag, and its result is passed into all four reports
        // that follow.
        var res = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.SixthTierGroupName(), null), sc);
        if (res.HasError())
        {
            return new InternalError(res.GetErrorCode(), res.GetException());
        }

        InternalError reportErr = null;
        // BuildPeriodReportCore takes an extra trailing argument, true for all four sixth-tier
        // entries. Each result is checked, so the first failing report stops the install before
        // the year group is created.
        reportErr = this.BuildPeriodReportCore(sc, res, UiResources.SixthTierMonthName(), UiResources.SixthTierMonthDescription(), DataTier.Sixth, false, PeriodType.Month, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildPeriodReportCore(sc, res, UiResources.SixthTierCumulativeName(), UiResources.SixthTierCumulativeDescription(), DataTier.Sixth, true, PeriodType.DateRange, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildPeriodReportCore(sc, res, UiResources.SixthTierDateName(), UiResources.SixthTierDateDescription(), DataTier.Sixth, false, PeriodType.Date, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildPeriodReportCore(sc, res, UiResources.SixthTierRangeName(), UiResources.SixthTierRangeDescription(), DataTier.Sixth, false, PeriodType.DateRange, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }

        // The year group holds ten reports: a true then a false entry for each of the first,
        // second, fourth, fifth and sixth tiers, in that order. There is no third-tier entry.
        var res1 = this.InsertTagChecked(new NamedBlobEntry(0, (byte[])null, UiResources.YearReportGroupName(), null), sc);
        if (res1.HasError())
        {
            return new InternalError(res1.GetErrorCode(), res1.GetException());
        }

        reportErr = this.BuildYearReport(sc, res1, UiResources.FirstTierYearCumulativeName(), UiResources.FirstTierYearCumulativeDescription(), DataTier.First, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.FirstTierYearName(), UiResources.FirstTierYearDescription(), DataTier.First, false);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.SecondTierYearCumulativeName(), UiResources.SecondTierYearCumulativeDescription(), DataTier.Second, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.SecondTierYearName(), UiResources.SecondTierYearDescription(), DataTier.Second, false);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.FourthTierYearCumulativeName(), UiResources.FourthTierYearCumulativeDescription(), DataTier.Fourth, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.FourthTierYearName(), UiResources.FourthTierYearDescription(), DataTier.Fourth, false);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.FifthTierYearCumulativeName(), UiResources.FifthTierYearCumulativeDescription(), DataTier.Fifth, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.FifthTierYearName(), UiResources.FifthTierYearDescription(), DataTier.Fifth, false);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.SixthTierYearCumulativeName(), UiResources.SixthTierYearCumulativeDescription(), DataTier.Sixth, true);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }
        reportErr = this.BuildYearReport(sc, res1, UiResources.SixthTierYearName(), UiResources.SixthTierYearDescription(), DataTier.Sixth, false);
        if (reportErr.HasError())
        {
            return new InternalError(reportErr.GetErrorCode(), reportErr.GetException());
        }

        // These six closing scripts run only after every sixth-tier and year report has succeeded.
        foreach (int scriptId in new[] { -415692008, -415691778, -415692108, -415689639, -415688868, -415689055 })
        {
            err = this.ExecuteSqlStatement(e, ResourceStore.ResolveString(scriptId));
            if (err.HasError())
            {
                return err;
            }
        }

        // This NoError result is reached only if every script, insert, identity read, tag and
        // report step above succeeded.
        return new InternalError(DatabaseErrorCode.NoError, null);
    }
}
