/*
 * Reads one row of display settings through the database helper and turns it into a DisplayOptions
 * value wrapped in an ItemSaveFailure result. LoadRecord runs a single select in the caller's
 * scope and reads only the first row. It unboxes flag columns straight to bool and int, and
 * reduces each text column to a flag that says whether it held any text. If the reader cannot be
 * opened, the method returns an error-coded result, unless the database helper marks the exception
 * as critical, in which case it is rethrown. On every exit path the reader is closed in a finally
 * block and the command is disposed by its using block.
 */
using System;

internal sealed partial class RecordRepository : IReportingService
{

    /// <summary>
    /// Returns one of three outcomes in the same ItemSaveFailure type. It returns
    /// GetDataReaderError with the exception when the reader cannot be opened, NoDataLoadedError
    /// when the query gives no row, or the built DisplayOptions on success. Exceptions thrown while
    /// reading or casting columns are not caught here and reach the caller.
    /// </summary>
    public ItemSaveFailure LoadRecord( 
        BlobRecord3 record, ConnectionScope scope )
    {
        // Declared without a value; every path either assigns it before returning or leaves by an
        // exception, which the definite-assignment rule needs for the final return.
        ItemSaveFailure toReturn;
        
        // The select text is looked up from ResourceStore by an integer key, and every column name
        // below is resolved the same way, so none of the query or column text is written in this
        // method.
        string selectString = ResourceStore.ResolveString( -415724650 );
        
        // The using block disposes the command on every exit, including the early returns and
        // rethrown exceptions inside. The command is tied to the caller's scope through
        // database.CreateCommand.
        using ( System.Data.Common.DbCommand cmd = 
            database.CreateCommand( scope, selectString ) )
        {
            // Starts as null so the finally block can tell whether ExecuteReader ever succeeded;
            // if it threw, there is no reader to close.
            System.Data.Common.DbDataReader reader = null;
            
            // The outer try exists only for its finally. That block closes the reader on success,
            // on each early return and on any exception thrown while reading columns.
            try
            {
                try
                {
                    // Only this call is guarded by the inner try. Failures from Read or from the
                    // column casts below are outside it and reach the caller after the finally
                    // block runs.
                    reader = cmd.ExecuteReader(); // returns System.Data.Common.DbDataReader
                } 
                catch ( System.Exception ex ) 
                {
                    // The database helper decides which exceptions are severe enough to escape.
                    // Any other exception is kept inside the result with GetDataReaderError, so
                    // the caller gets a value instead of a throw.
                    if ( !database.IsCriticalException( ex ) ) 
                    {
                        toReturn = 
                            new ItemSaveFailure        
                            ( DatabaseErrorCode.GetDataReaderError, ex );
                        
                        // Returning from inside the catch still runs the outer finally, where
                        // reader is still null, so nothing is closed.
                        return toReturn;                           
                        
                    } else {
                        // A bare throw rethrows the same exception object with its original stack
                        // trace instead of starting a new trace here.
                        throw;
                    }
                }                
                
                // Only one row is consumed; if the query gives several, the rest are left unread
                // when the reader closes. An empty result is reported as an error instead of being
                // treated as default settings.
                if ( !( reader.Read() ) ) 
                {
                    // The cast gives the null a static type, so the call binds to the constructor
                    // overload that takes an exception, with no exception attached.
                    toReturn = 
                        new ItemSaveFailure
                        ( DatabaseErrorCode.NoDataLoadedError, (System.Exception) null );
                    
                    return toReturn;  
                }
                
                // Unboxing with (int) needs the value to be a boxed Int32 exactly. A DBNull or
                // another numeric type, such as a 64-bit integer, throws InvalidCastException, and
                // a name matching no column also throws.
                int calendarDateFormat = (int) reader[ResourceStore.ResolveString( -415725385 )];
                
                // These flag columns are unboxed straight to bool, so each must hold a non-null
                // boolean; a null throws InvalidCastException instead of counting as false. Many
                // values are read in pairs, a plain one and a _big counterpart.
                bool calcTotalPaymentsAmtDue        = (bool) reader[ResourceStore.ResolveString( -415553261 )];
                bool calcTotalPaymentsAmtDue_big    = (bool) reader[ResourceStore.ResolveString( -415608807 )];
                bool calcTotalPaymentsAmtReceived   = (bool) reader[ResourceStore.ResolveString( -415621072 )];
                bool calcTotalPaymentsAmtReceived_big  = (bool) reader[ResourceStore.ResolveString( -415607926 )];
                
                bool calcTotalFinanceChargeDue      = (bool) reader[ResourceStore.ResolveString( -415620962 )];
                bool calcTotalFinanceChargeDue_big  = (bool) reader[ResourceStore.ResolveString( -415608730 )];
                bool calcTotalFinanceChargeReceived     = (bool) reader[ResourceStore.ResolveString( -415621091 )];
                bool calcTotalFinanceChargeReceived_big = (bool) reader[ResourceStore.ResolveString( -415607814 )];
                
                bool calcTotalPaybackReceived           = (bool) reader[ResourceStore.ResolveString( -415620978 )];
                bool calcTotalPaybackReceived_big       = (bool) reader[ResourceStore.ResolveString( -415608208 )];
                
                bool calcBalanceAmtDue_thisTollBA       = (bool) reader[ResourceStore.ResolveString( -415620133 )];
                bool calcBalanceAmtDue_thisTollBA_big   = (bool) reader[ResourceStore.ResolveString( -415552997 )];
                bool calcBalanceAmtDue_capitalTollBA_ev = (bool) reader[ResourceStore.ResolveString( -415552990 )];
                bool calcBalanceAmtDue_capitalTollBA_big = (bool) reader[ResourceStore.ResolveString( -415549868 )];
                // Its _big counterpart is not read here but much further down, just before the
                // overall balance flags, and the two are also far apart in the constructor
                // argument list.
                bool calcBalanceAmtDue_nonCapitalTollBA
                    = (bool) reader[ResourceStore.ResolveString( -415549829 )];
                
                // Each text column follows the same pattern: a database null leaves the local
                // null, and any other value is converted with ToString. The text is only used to
                // derive an include flag and goes no further in this method.
                string txRBAl_thisToll_currentAmtDue_sqlObjName = null;
                // The indexer is evaluated twice with the same key, once for the null test and
                // once for the value, and ResolveString runs both times.
                if ( reader[ResourceStore.ResolveString( -415552527 )] != System.DBNull.Value )
                {
                    txRBAl_thisToll_currentAmtDue_sqlObjName = reader[ResourceStore.ResolveString( -415552527 )].ToString();
                }
                
                string txRBAl_thisToll_currentAmtDue_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552609 )] != System.DBNull.Value )
                {
                    txRBAl_thisToll_currentAmtDue_big_sqlObjName = reader[ResourceStore.ResolveString( -415552609 )].ToString();
                }
                
                // The flag is true only when the column held non-empty text. For example, a null
                // column gives null and then false, an empty string gives false, and a single
                // space gives true, because IsNullOrEmpty does not treat whitespace as empty.
                bool includeTxRBAThisTollCurrentAmtDue = 
                    !( string.IsNullOrEmpty(txRBAl_thisToll_currentAmtDue_sqlObjName) );
                
                // The _big column is judged on its own, so the plain and _big flags are
                // independent and one can be on while the other is off.
                bool includeTxRBAThisTollCurrentAmtDue_Big = 
                    !( string.IsNullOrEmpty(txRBAl_thisToll_currentAmtDue_big_sqlObjName) );
                
                // The capital and non-capital toll names are read here, but their flags are
                // derived further down, after the applied-amount and payback names have also been
                // read.
                string txRBA_capitalTolls_currentAmtDue_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552875 )] != System.DBNull.Value )
                {
                    txRBA_capitalTolls_currentAmtDue_sqlObjName = reader[ResourceStore.ResolveString( -415552875 )].ToString();
                }
                
                string txRBA_capitalTolls_currentAmtDue_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552839 )] != System.DBNull.Value )
                {
                    txRBA_capitalTolls_currentAmtDue_big_sqlObjName = reader[ResourceStore.ResolveString( -415552839 )].ToString();
                }
            
                string txRBA_nonCapitalTolls_currentAmtDue_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415550124 )] != System.DBNull.Value )
                {
                    txRBA_nonCapitalTolls_currentAmtDue_sqlObjName = reader[ResourceStore.ResolveString( -415550124 )].ToString();
                }
                
                string txRBA_nonCapitalTolls_currentAmtDue_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415550051 )] != System.DBNull.Value )
                {
                    txRBA_nonCapitalTolls_currentAmtDue_big_sqlObjName = reader[ResourceStore.ResolveString( -415550051 )].ToString();
                }
                
                string txRBA_overall_currentAmtDue_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415550047 )] != System.DBNull.Value )
                {
                    txRBA_overall_currentAmtDue_sqlObjName = reader[ResourceStore.ResolveString( -415550047 )].ToString();
                }
                
                string txRBA_overall_currentAmtDue_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415549810 )] != System.DBNull.Value )
                {
                    txRBA_overall_currentAmtDue_big_sqlObjName = reader[ResourceStore.ResolveString( -415549810 )].ToString();
                }
                
                // The applied-amount names follow the same null-to-null and ToString rule; their
                // flags are built in the batch below.
                string txAllAppliedAmtReceived_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415549782 )] != System.DBNull.Value )
                {
                    txAllAppliedAmtReceived_sqlObjName  = reader[ResourceStore.ResolveString( -415549782 )].ToString();
                }
                
                string txAllAppliedAmtReceived_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415551139 )] != System.DBNull.Value )
                {
                    txAllAppliedAmtReceived_big_sqlObjName = reader[ResourceStore.ResolveString( -415551139 )].ToString();
                }
                
                string txRB_thisToll_paybackBalanceFromPayments_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415551050 )] != System.DBNull.Value )
                {
                    txRB_thisToll_paybackBalanceFromPayments_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415551050 )].ToString();
                }
                
                string txRB_thisToll_paybackBalanceFromPayments_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415551406 )] != System.DBNull.Value )
                {
                    txRB_thisToll_paybackBalanceFromPayments_big_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415551406 )].ToString();
                }
                
                // This batch of flags runs in a different order from the reads above. What matters
                // is only that each local reaches the matching constructor parameter below.
                bool includeTxRBANonCapitalTollsCurrentAmtDue_Big = 
                    !( string.IsNullOrEmpty(txRBA_nonCapitalTolls_currentAmtDue_big_sqlObjName) );
                bool includeTxRBAOverallCurrentAmtDue = 
                    !( string.IsNullOrEmpty(txRBA_overall_currentAmtDue_sqlObjName) );
                bool includeTxRBACapitalTollsCurrentAmtDue_byEvent = 
                    !( string.IsNullOrEmpty(txRBA_capitalTolls_currentAmtDue_sqlObjName) );
                bool includeTxRBACapitalTollsCurrentAmtDue_byEvent_Big = 
                    !( string.IsNullOrEmpty(txRBA_capitalTolls_currentAmtDue_big_sqlObjName) );
                bool includeTxRBANonCapitalTollsCurrentAmtDue = 
                    !( string.IsNullOrEmpty(txRBA_nonCapitalTolls_currentAmtDue_sqlObjName) );
                bool includeTxRBThisTollPaybackBalFromPayments = 
                    !( string.IsNullOrEmpty(txRB_thisToll_paybackBalanceFromPayments_sqlObjName) );
                bool includeTxRBThisTollPaybackBalFromPayments_Big = 
                    !( string.IsNullOrEmpty(txRB_thisToll_paybackBalanceFromPayments_big_sqlObjName) );            
                bool includeTxRBAOverallCurrentAmtDue_Big = 
                    !( string.IsNullOrEmpty(txRBA_overall_currentAmtDue_big_sqlObjName) );
                bool includeTxAllAppliedAmtReceived = 
                    !( string.IsNullOrEmpty(txAllAppliedAmtReceived_sqlObjName) );
                bool includeTxAllAppliedAmtReceived_Big = 
                    !( string.IsNullOrEmpty(txAllAppliedAmtReceived_big_sqlObjName) );
                
                // A second run of nullable text columns for the capital, non-capital and overall
                // payback names, with the same rule as the earlier ones.
                string txRB_capitalTolls_paybackBalanceFromPaymts_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552689 )] != System.DBNull.Value )
                {
                    txRB_capitalTolls_paybackBalanceFromPaymts_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415552689 )].ToString();
                }
                
                string txRB_capitalTolls_paybackBalanceFromPaymts_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552666 )] != System.DBNull.Value )
                {
                    txRB_capitalTolls_paybackBalanceFromPaymts_big_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415552666 )].ToString();
                }
                
                string txRB_nonCaptolls_paybackBalFromPaymts_sqlObjName 
                    = null;
                if ( reader[ResourceStore.ResolveString( -415552710 )] != System.DBNull.Value )
                {
                    txRB_nonCaptolls_paybackBalFromPaymts_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415552710 )].ToString();
                }
                
                string txRB_nonCaptolls_paybackBalFromPaymts_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552608 )] != System.DBNull.Value )
                {
                    txRB_nonCaptolls_paybackBalFromPaymts_big_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415552608 )].ToString();
                }
                
                string txRB_overall_paybackBalanceFromPayments_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553049 )] != System.DBNull.Value )
                {
                    txRB_overall_paybackBalanceFromPayments_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415553049 )].ToString();
                }
                
                string txRB_overall_paybackBalanceFromPayments_big_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553151 )] != System.DBNull.Value )
                {
                    txRB_overall_paybackBalanceFromPayments_big_sqlObjName 
                        = reader[ResourceStore.ResolveString( -415553151 )].ToString();
                }
                
                // Named as a function name rather than an object name, but handled the same way:
                // only whether it holds text decides includeTotalPaymentsAmtPaid.
                string totalPaymentsAmtPaidSQLFuncName = null;
                if ( reader[ResourceStore.ResolveString( -415553114 )] != System.DBNull.Value )
                {
                    totalPaymentsAmtPaidSQLFuncName = reader[ResourceStore.ResolveString( -415553114 )].ToString();
                }
                
                string totalPaymentsAmtPaidSQLBigFuncName = null;
                if ( reader[ResourceStore.ResolveString( -415553461 )] != System.DBNull.Value )
                {
                    totalPaymentsAmtPaidSQLBigFuncName = reader[ResourceStore.ResolveString( -415553461 )].ToString();
                }
                
                // Report columns 21 to 26 are read one after another and each becomes its own flag
                // below. Columns 27 to 34 are handled later, mixed in with the report options.
                string txReportColumn21_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553432 )] != System.DBNull.Value )
                {
                    txReportColumn21_sqlObjName = reader[ResourceStore.ResolveString( -415553432 )].ToString();
                }
                
                string txReportColumn22_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553522 )] != System.DBNull.Value )
                {
                    txReportColumn22_sqlObjName = reader[ResourceStore.ResolveString( -415553522 )].ToString();
                }
                
                string txReportColumn23_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553517 )] != System.DBNull.Value )
                {
                    txReportColumn23_sqlObjName = reader[ResourceStore.ResolveString( -415553517 )].ToString();
                }
                
                string txReportColumn24_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553338 )] != System.DBNull.Value )
                {
                    txReportColumn24_sqlObjName = reader[ResourceStore.ResolveString( -415553338 )].ToString();
                }
                
                string txReportColumn25_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415553292 )] != System.DBNull.Value )
                {
                    txReportColumn25_sqlObjName = reader[ResourceStore.ResolveString( -415553292 )].ToString();
                }
                
                string txReportColumn26_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415552907 )] != System.DBNull.Value )
                {
                    txReportColumn26_sqlObjName = reader[ResourceStore.ResolveString( -415552907 )].ToString();
                }
                
                // Each flag here depends only on its own local being non-empty; none of them
                // combines two columns.
                bool includeTxRBCapitalTollsPaybackBalFromPayments_byEvent = 
                    !( string.IsNullOrEmpty(txRB_capitalTolls_paybackBalanceFromPaymts_sqlObjName) );
                bool includeTxRBCapitalTollsPaybackBalFromPayments_byEvent_Big = 
                    !( string.IsNullOrEmpty(txRB_capitalTolls_paybackBalanceFromPaymts_big_sqlObjName) );
                bool includeTxRBNonCapTollsPaybackBalFromPayments = 
                    !( string.IsNullOrEmpty(txRB_nonCaptolls_paybackBalFromPaymts_sqlObjName) );
                bool includeTxRBNonCapTollsPaybackBalFromPayments_Big = 
                    !( string.IsNullOrEmpty(txRB_nonCaptolls_paybackBalFromPaymts_big_sqlObjName) );
                bool includeTxRBOverallPaybackBalFromPayments = 
                    !( string.IsNullOrEmpty(txRB_overall_paybackBalanceFromPayments_sqlObjName) );
                bool includeTxRBOverallPayabackBalFromPayments_Big = 
                    !( string.IsNullOrEmpty(txRB_overall_paybackBalanceFromPayments_big_sqlObjName ) );
                bool includeTotalPaymentsAmtPaid = 
                    !( string.IsNullOrEmpty(totalPaymentsAmtPaidSQLFuncName) );
                bool includeTotalPaymentsAmtPaid_Big = 
                    !( string.IsNullOrEmpty(totalPaymentsAmtPaidSQLBigFuncName) );
                bool includeTxReportColumn21 = 
                    !( string.IsNullOrEmpty(txReportColumn21_sqlObjName) );
                bool includeTxReportColumn22 = 
                    !( string.IsNullOrEmpty(txReportColumn22_sqlObjName) );
                bool includeTxReportColumn23 = 
                    !( string.IsNullOrEmpty(txReportColumn23_sqlObjName) );
                bool includeTxReportColumn24 = 
                    !( string.IsNullOrEmpty(txReportColumn24_sqlObjName) );
                bool includeTxReportColumn25 = 
                    !( string.IsNullOrEmpty(txReportColumn25_sqlObjName) );
                bool includeTxReportColumn26 = 
                    !( string.IsNullOrEmpty(txReportColumn26_sqlObjName) );
                
                // More boolean columns, read after the text columns. As with the earlier flags, a
                // null or non-boolean value throws here, while the reader is open, so the finally
                // block still closes it.
                bool calcBalanceAmtDue_nonCapitalTollBA_big = (bool) reader[ResourceStore.ResolveString( -415550731 )];
                bool calcBalanceAmtDue_overallBA        = (bool) reader[ResourceStore.ResolveString( -415550820 )];
                bool calcBalanceAmtDue_overallBA_big    = (bool) reader[ResourceStore.ResolveString( -415550811 )];
                // Report options 1 and 2 are read as plain booleans with no _big counterpart.
                bool calcReportOption1                  = (bool) reader[ResourceStore.ResolveString( -415548084 )];
                bool calcReportOption2                  = (bool) reader[ResourceStore.ResolveString( -415548078 )];
                
                // From here boolean options and text columns alternate, and each text column is
                // turned into its flag right after it is read rather than in a batch.
                string txReportColumn27_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548043 )] != System.DBNull.Value )
                {
                    txReportColumn27_sqlObjName = reader[ResourceStore.ResolveString( -415548043 )].ToString();
                }
                bool includeTxReportColumn27 = 
                    !( string.IsNullOrEmpty(txReportColumn27_sqlObjName) );
                
                // Options 3 and 4 sit between columns 27 and 28 and keep that position in the
                // constructor call.
                bool calcReportOption3                  = (bool) reader[ResourceStore.ResolveString( -415608743 )];
                bool calcReportOption4                  = (bool) reader[ResourceStore.ResolveString( -415621008 )];
                
                string txReportColumn28_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548355 )] != System.DBNull.Value )
                {
                    txReportColumn28_sqlObjName = reader[ResourceStore.ResolveString( -415548355 )].ToString();
                }
                bool includeTxReportColumn28 = 
                    !( string.IsNullOrEmpty(txReportColumn28_sqlObjName) );
                
                string txReportColumn29_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548221 )] != System.DBNull.Value )
                {
                    txReportColumn29_sqlObjName = reader[ResourceStore.ResolveString( -415548221 )].ToString();
                }
                bool includeTxReportColumn29 = 
                    !( string.IsNullOrEmpty(txReportColumn29_sqlObjName) );
                
                string txReportColumn30_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548162 )] != System.DBNull.Value )
                {
                    txReportColumn30_sqlObjName = reader[ResourceStore.ResolveString( -415548162 )].ToString();
                }
                bool includeTxReportColumn30 = 
                    !( string.IsNullOrEmpty(txReportColumn30_sqlObjName) );
                
                string txReportColumn31_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548268 )] != System.DBNull.Value )
                {
                    txReportColumn31_sqlObjName = reader[ResourceStore.ResolveString( -415548268 )].ToString();
                }
                bool includeTxReportColumn31 = 
                    !( string.IsNullOrEmpty(txReportColumn31_sqlObjName) );
                
                string txReportColumn32_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415548255 )] != System.DBNull.Value )
                {
                    txReportColumn32_sqlObjName = reader[ResourceStore.ResolveString( -415548255 )].ToString();
                }
                bool includeTxReportColumn32 = 
                    !( string.IsNullOrEmpty(txReportColumn32_sqlObjName) );
                
                // Option 5 is the last boolean read; columns 33 and 34 follow it and end the list.
                bool calcReportOption5                  = (bool) reader[ResourceStore.ResolveString( -415547569 )];
                
                string txReportColumn33_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415547602 )] != System.DBNull.Value )
                {
                    txReportColumn33_sqlObjName = reader[ResourceStore.ResolveString( -415547602 )].ToString();
                }
                bool includeTxReportColumn33 = 
                    !( string.IsNullOrEmpty(txReportColumn33_sqlObjName) );
                
                string txReportColumn34_sqlObjName = null;
                if ( reader[ResourceStore.ResolveString( -415547442 )] != System.DBNull.Value )
                {
                    txReportColumn34_sqlObjName = reader[ResourceStore.ResolveString( -415547442 )].ToString();
                }
                bool includeTxReportColumn34 = 
                    !( string.IsNullOrEmpty(txReportColumn34_sqlObjName) );
                
                // Every argument is passed by position, and all but the first are bool, so
                // swapping two of them would still compile while moving a setting to the wrong
                // parameter. The order mixes groups: calcBalanceAmtDue_nonCapitalTollBA_big comes
                // after includeTxReportColumn26, matching when it was read, not next to its plain
                // counterpart. A new setting needs its parameter in DisplayOptions and its
                // argument at the same position here.
                DisplayOptions controls = 
                    new DisplayOptions( calendarDateFormat, calcTotalPaymentsAmtDue, 
                    calcTotalPaymentsAmtDue_big, calcTotalPaymentsAmtReceived, 
                    calcTotalPaymentsAmtReceived_big,
               calcTotalFinanceChargeDue, calcTotalFinanceChargeDue_big, calcTotalFinanceChargeReceived,
                        calcTotalFinanceChargeReceived_big, calcTotalPaybackReceived, 
                    calcTotalPaybackReceived_big, calcBalanceAmtDue_thisTollBA,
                        calcBalanceAmtDue_thisTollBA_big, calcBalanceAmtDue_capitalTollBA_ev, 
                calcBalanceAmtDue_capitalTollBA_big, calcBalanceAmtDue_nonCapitalTollBA,
                includeTxRBAThisTollCurrentAmtDue, includeTxRBAThisTollCurrentAmtDue_Big,
                        includeTxRBANonCapitalTollsCurrentAmtDue_Big, includeTxRBAOverallCurrentAmtDue,
                        includeTxRBACapitalTollsCurrentAmtDue_byEvent, includeTxRBACapitalTollsCurrentAmtDue_byEvent_Big,
         includeTxRBANonCapitalTollsCurrentAmtDue, 
                    includeTxRBThisTollPaybackBalFromPayments,
                        includeTxRBThisTollPaybackBalFromPayments_Big,
                includeTxRBAOverallCurrentAmtDue_Big,
                        includeTxAllAppliedAmtReceived, includeTxAllAppliedAmtReceived_Big, 
                     includeTxRBCapitalTollsPaybackBalFromPayments_byEvent, 
                    includeTxRBCapitalTollsPaybackBalFromPayments_byEvent_Big,
                 includeTxRBNonCapTollsPaybackBalFromPayments, 
                    includeTxRBNonCapTollsPaybackBalFromPayments_Big,
                        includeTxRBOverallPaybackBalFromPayments, includeTxRBOverallPayabackBalFromPayments_Big,
                        includeTotalPaymentsAmtPaid, includeTotalPaymentsAmtPaid_Big,
                        includeTxReportColumn21, includeTxReportColumn22, includeTxReportColumn23,
                        includeTxReportColumn24, includeTxReportColumn25, includeTxReportColumn26,
                        calcBalanceAmtDue_nonCapitalTollBA_big, calcBalanceAmtDue_overallBA, 
                calcBalanceAmtDue_overallBA_big, calcReportOption1, calcReportOption2,
                        includeTxReportColumn27, calcReportOption3, calcReportOption4,
                        includeTxReportColumn28, includeTxReportColumn29, includeTxReportColumn30,
                        includeTxReportColumn31, includeTxReportColumn32, calcReportOption5,
                        includeTxReportColumn33, includeTxReportColumn34 );
                
                // Success is returned as an ItemSaveFailure built from the options rather than
                // from an error code, so every outcome of this method has the same type.
                toReturn = new 
                        ItemSaveFailure( controls );
            }
            finally
            {
                // The null check covers the case where ExecuteReader failed and the catch returned
                // a result, leaving no reader. Closing here happens before the using block
                // disposes the command.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        } // closing braces end using( System.Data.Common.DbCommand cmd = 
        
        // Only the success path reaches this line; the error paths have already returned from
        // inside the try, and any uncaught exception has left the method.
        return toReturn;            
    }
}
