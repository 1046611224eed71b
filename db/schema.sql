-- SyriTia Inquiry: the database the inquiry screens read (shared/inventory/sql.md section 2).
-- Plain T-SQL: run it connected to the program's database (App.config SqlDatabase, KPCTOS); it creates the
-- reference, gateway and voucher databases under the names App.config gives (RefSqlDatabase,
-- GatewaySqlDatabase, VoucherSqlDatabase). Batches are separated by lines holding only GO.
-- Tonnage is float NOT NULL, flags are bit, dates are datetime.

CREATE DATABASE KPCREFTABLE
GO
CREATE DATABASE KPCEGATEWAY
GO
CREATE DATABASE KPCVOUCHER
GO

-- ---------------------------------------------------------------- reference database
CREATE TABLE KPCREFTABLE.dbo.REF_TRADER_PROFILE (
    trader_code   varchar(10)  NOT NULL,
    trader_name   varchar(100) NULL,
    short_name    varchar(30)  NULL,
    ah_code       varchar(10)  NULL
)
CREATE TABLE KPCREFTABLE.dbo.ActivityCode (
    Code          varchar(5)   NOT NULL,
    Description   varchar(50)  NULL
)
GO

-- ---------------------------------------------------------------- gateway database
CREATE TABLE KPCEGATEWAY.dbo.master_scn (
    scn_no        varchar(20)  NULL,
    internal_scn  varchar(20)  NOT NULL,
    vsl_name      varchar(50)  NULL,
    vsl_id        varchar(20)  NULL,
    voy_no        varchar(20)  NULL,
    sa            varchar(10)  NULL,
    berth_no      varchar(10)  NULL,
    ata           datetime     NULL,
    atd           datetime     NULL,
    along_site    datetime     NULL
)
GO

-- ---------------------------------------------------------------- voucher database
CREATE TABLE KPCVOUCHER.dbo.WrkBerthPerf (
    VoucherNo      nvarchar(15) NOT NULL,
    SCN            nvarchar(50) NULL,
    StartWork      datetime     NULL,
    EndWork        datetime     NULL,
    DischargeMT20  nvarchar(15) NULL, DischargeMT40  nvarchar(15) NULL, DischargeMT45  nvarchar(15) NULL,
    DischargeFCL20 nvarchar(15) NULL, DischargeFCL40 nvarchar(15) NULL, DischargeFCL45 nvarchar(15) NULL,
    DischargeLCL20 nvarchar(15) NULL, DischargeLCL40 nvarchar(15) NULL, DischargeLCL45 nvarchar(15) NULL,
    LoadingMT20    nvarchar(15) NULL, LoadingMT40    nvarchar(15) NULL, LoadingMT45    nvarchar(15) NULL,
    LoadingFCL20   nvarchar(15) NULL, LoadingFCL40   nvarchar(15) NULL, LoadingFCL45   nvarchar(15) NULL,
    LoadingLCL20   nvarchar(15) NULL, LoadingLCL40   nvarchar(15) NULL, LoadingLCL45   nvarchar(15) NULL,
    TransMT20      nvarchar(15) NULL, TransMT40      nvarchar(15) NULL, TransMT45      nvarchar(15) NULL,
    TransLaden20   nvarchar(15) NULL, TransLaden40   nvarchar(15) NULL, TransLaden45   nvarchar(15) NULL,
    RestowBerth20  nvarchar(15) NULL, RestowBerth40  nvarchar(15) NULL, RestowBerth45  nvarchar(15) NULL,
    RestowVsl20    nvarchar(15) NULL, RestowVsl40    nvarchar(15) NULL, RestowVsl45    nvarchar(15) NULL,
    RestowCY20     nvarchar(15) NULL, RestowCY40     nvarchar(15) NULL, RestowCY45     nvarchar(15) NULL,
    OOGDischarge20 nvarchar(15) NULL, OOGDischarge40 nvarchar(15) NULL, OOGDischarge45 nvarchar(15) NULL,
    OOGLoading20   nvarchar(15) NULL, OOGLoading40   nvarchar(15) NULL, OOGLoading45   nvarchar(15) NULL,
    Hatch          int          NULL,
    UnCont         float        NULL,
    GrossWrkHrs    float        NULL,
    NettWrkHrs     float        NULL,
    DelayHrs       float        NULL,
    GrossRate      float        NULL,
    NettRate       float        NULL,
    VoucheredOn    datetime     NULL,
    VoucheredBy    nvarchar(10) NULL,
    VouPrinted     bit          NULL,
    VouPrintedOn   datetime     NULL,
    VouPrintedBy   nvarchar(10) NULL,
    ContAgent      nvarchar(10) NULL,
    DG1_20 nvarchar(15) NULL, DG1_40 nvarchar(15) NULL, DG1_45 nvarchar(15) NULL,
    DG2_20 nvarchar(15) NULL, DG2_40 nvarchar(15) NULL, DG2_45 nvarchar(15) NULL,
    DG3_20 nvarchar(15) NULL, DG3_40 nvarchar(15) NULL, DG3_45 nvarchar(15) NULL
)
GO

-- ---------------------------------------------------------------- the program's database
-- import / export manifests
CREATE TABLE importhdr (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    shipAgent     varchar(10)  NULL,
    shipAgentName varchar(100) NULL,
    closed        bit          NULL,
    closeDate     datetime     NULL,
    cancel        bit          NULL
)
CREATE TABLE importItem (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    contStatus    varchar(5)   NULL,
    [size]        int          NULL,
    contType      varchar(10)  NULL,
    tonnage       float        NOT NULL DEFAULT 0,
    Operator      varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    importer      varchar(100) NULL,
    stowage       varchar(10)  NULL,
    hblno         varchar(30)  NULL,
    wicpicked     bit          NULL,
    unloadon      datetime     NULL,
    unloaded      bit          NULL,
    restow        bit          NULL,
    transhipment  bit          NULL,
    dgclass       varchar(5)   NULL,
    cylocation    varchar(15)  NULL,
    dateInCY      datetime     NULL,
    width         varchar(5)   NULL,
    height        varchar(5)   NULL
)
CREATE TABLE exporthdr (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    shipAgent     varchar(10)  NULL,
    shipAgentName varchar(100) NULL,
    closed        bit          NULL,
    closeDate     datetime     NULL,
    cancel        bit          NULL
)
CREATE TABLE exportItem (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    contStatus    varchar(5)   NULL,
    [size]        int          NULL,
    contType      varchar(10)  NULL,
    tonnage       float        NOT NULL DEFAULT 0,
    Operator      varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    exporter      varchar(100) NULL,
    stowage       varchar(10)  NULL,
    isdno         varchar(30)  NULL,
    wicpicked     bit          NULL,
    loadon        datetime     NULL,
    loaded        bit          NULL,
    restow        bit          NULL,
    transhipment  bit          NULL,
    dgclass       varchar(5)   NULL,
    cylocation    varchar(15)  NULL
)
GO

-- working in containers (WIC): discharge / loading sheets, hatches, delays, crane operators
CREATE TABLE wicdishdr (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    craneno       varchar(10)  NULL,
    craneoptr     varchar(10)  NULL,
    workshift     varchar(2)   NULL,
    startime      datetime     NULL,
    endtime       datetime     NULL,
    rest          bit          NULL,
    openhatch     int          NULL,
    closehatch    int          NULL,
    openStart     datetime     NULL,
    openEnd       datetime     NULL,
    CloseStart    datetime     NULL,
    CLoseEnd      datetime     NULL,
    note          varchar(200) NULL
)
CREATE TABLE wic (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    wicrefno      varchar(20)  NULL,
    [size]        int          NULL,
    datepick      datetime     NULL,
    craneoprt     varchar(10)  NULL,
    trailerno     varchar(15)  NULL,
    driver        varchar(30)  NULL,
    shift         varchar(2)   NULL,
    restowB       bit          NULL,
    restowV       bit          NULL,
    restowY       bit          NULL,
    mode          varchar(2)   NULL
)
CREATE TABLE WICHATCH (
    scn             varchar(20) NOT NULL,
    StartOpenHatch  datetime    NULL,
    EndOpenHatch    datetime    NULL,
    StartCloseHatch datetime    NULL,
    EndCloseHatch   datetime    NULL
)
CREATE TABLE wicDelay (
    Refno         varchar(20)  NULL,
    scn           varchar(20)  NOT NULL,
    code          varchar(10)  NULL,
    starttime     datetime     NULL,
    endtime       datetime     NULL
)
CREATE TABLE craneOperator (
    code          varchar(10)  NOT NULL,
    name          varchar(50)  NULL
)
GO

-- containers, cycles, activities, yard
CREATE TABLE container (
    containerno   varchar(15)  NOT NULL,
    [size]        int          NULL,
    type          varchar(10)  NULL,
    height        varchar(5)   NULL,
    width         varchar(5)   NULL,
    operator      varchar(10)  NULL
)
CREATE TABLE cycle (
    cycleno       varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    scn           varchar(20)  NULL,
    scnout        varchar(20)  NULL,
    datestart     datetime     NULL,
    dateend       datetime     NULL
)
CREATE TABLE inward (
    inwardno      varchar(20)  NOT NULL,
    cycleno       varchar(20)  NULL,
    operator      varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    contStatus    varchar(5)   NULL,
    transMode     varchar(10)  NULL,
    contsize      int          NULL,
    datein        datetime     NULL
)
CREATE TABLE outward (
    cycleno       varchar(20)  NOT NULL,
    contAgent     varchar(10)  NULL,
    contStatus    varchar(5)   NULL,
    dateout       datetime     NULL
)
CREATE TABLE contCurrentCY (
    containerno   varchar(15)  NOT NULL,
    scn           varchar(20)  NULL,
    cylocation    varchar(15)  NULL,
    [size]        int          NULL,
    operator      varchar(10)  NULL,
    shipAgent     varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    status        varchar(5)   NULL,
    Tonnage       float        NOT NULL DEFAULT 0,
    inwardno      varchar(20)  NULL,
    datein        datetime     NULL,
    custom        varchar(10)  NULL,
    restow        bit          NULL,
    transhipment  bit          NULL,
    DGClass       varchar(5)   NULL,
    cycleno       varchar(20)  NULL,
    mode          varchar(10)  NULL
)
CREATE TABLE contActivities (
    scn           varchar(20)  NULL,
    containerno   varchar(15)  NOT NULL,
    cylocation    varchar(15)  NULL,
    [date]        datetime     NULL,
    activity      varchar(5)   NULL,
    [size]        int          NULL,
    contStatus    varchar(5)   NULL,
    operator      varchar(10)  NULL,
    shipAgent     varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    remark        varchar(200) NULL,
    cycleno       varchar(20)  NULL
)
CREATE TABLE MANIFEST (
    scn           varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    masterbl      varchar(30)  NULL
)
CREATE TABLE ISDDOC (
    scn           varchar(20)  NOT NULL,
    containerno   varchar(15)  NOT NULL,
    BookRefNo     varchar(30)  NULL
)
CREATE TABLE locationBlock (
    block         varchar(10)  NOT NULL,
    capacity      int          NULL
)
CREATE TABLE locationCY (
    containerNo   varchar(15)  NOT NULL,
    block         varchar(10)  NULL,
    type          varchar(10)  NULL
)
CREATE TABLE oprtyard (
    cylocation    varchar(15)  NOT NULL
)
GO

-- gate, stuffing / unstuffing, users
CREATE TABLE gatepass (
    gatepassno    varchar(20)  NOT NULL,
    scn           varchar(20)  NULL,
    gateType      varchar(5)   NULL,
    containerno   varchar(15)  NULL,
    contStatus    varchar(5)   NULL,
    contType      varchar(10)  NULL,
    [size]        int          NULL,
    Tonnage       float        NOT NULL DEFAULT 0,
    iid_refno     varchar(20)  NULL,
    custregno     varchar(20)  NULL,
    haulier       varchar(10)  NULL,
    vehicleno     varchar(15)  NULL,
    checkby       varchar(20)  NULL,
    location      varchar(15)  NULL,
    Operator      varchar(10)  NULL,
    contAgent     varchar(10)  NULL,
    width         varchar(5)   NULL,
    height        varchar(5)   NULL,
    dateissue     datetime     NULL,
    checkinOn     datetime     NULL,
    checkedin     bit          NULL,
    dateInOutfrCy datetime     NULL
)
CREATE TABLE StuffHdr (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NULL,
    doc_no        varchar(20)  NULL,
    contractor    varchar(10)  NULL,
    exporter      varchar(100) NULL,
    stuffed       bit          NULL,
    completed     bit          NULL,
    completedon   datetime     NULL
)
CREATE TABLE StuffItem (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NULL,
    containerno   varchar(15)  NOT NULL,
    contStatus    varchar(5)   NULL,
    [size]        int          NULL,
    Operator      varchar(10)  NULL,
    location      varchar(15)  NULL,
    newlocation   varchar(15)  NULL,
    cargotype     varchar(20)  NULL,
    cargoDesc     varchar(100) NULL
)
CREATE TABLE unstuffHdr (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NULL,
    doc_no        varchar(20)  NULL,
    contractor    varchar(10)  NULL,
    importer      varchar(100) NULL,
    unstuffed     bit          NULL,
    completed     bit          NULL,
    completedon   datetime     NULL
)
CREATE TABLE unstuffItem (
    refno         varchar(20)  NOT NULL,
    scn           varchar(20)  NULL,
    containerno   varchar(15)  NOT NULL,
    contStatus    varchar(5)   NULL,
    [size]        int          NULL,
    Operator      varchar(10)  NULL,
    location      varchar(15)  NULL,
    newlocation   varchar(15)  NULL,
    cargotype     varchar(20)  NULL,
    cargoDesc     varchar(100) NULL
)
CREATE TABLE userpass (
    userid        varchar(10)  NOT NULL,
    UserName      varchar(50)  NULL,
    [Level]       varchar(10)  NULL
)
CREATE TABLE Userlog (
    Userid        varchar(10)  NOT NULL,
    [Date]        datetime     NULL,
    Module        varchar(50)  NULL,
    Activity      varchar(200) NULL
)
GO

-- ---------------------------------------------------------------- procedures (the yearly summary chart, yard usage)
-- Each yearly procedure gives one row a month of @year: the month label, then whole-number counts.

-- export containers loaded, by size
CREATE PROCEDURE dbo.UDF_YearlyExportSumm @year int
AS
SELECT mo.[Month], isnull(x.s20, 0) AS Size20, isnull(x.s40, 0) AS Size40, isnull(x.s45, 0) AS Size45
FROM (SELECT 1 AS m, 'Jan' AS [Month] UNION ALL SELECT 2, 'Feb' UNION ALL SELECT 3, 'Mar' UNION ALL SELECT 4, 'Apr'
      UNION ALL SELECT 5, 'May' UNION ALL SELECT 6, 'Jun' UNION ALL SELECT 7, 'Jul' UNION ALL SELECT 8, 'Aug'
      UNION ALL SELECT 9, 'Sep' UNION ALL SELECT 10, 'Oct' UNION ALL SELECT 11, 'Nov' UNION ALL SELECT 12, 'Dec') mo
LEFT OUTER JOIN (SELECT datepart(mm, loadon) AS m,
                        SUM(CASE WHEN [size] = 20 THEN 1 ELSE 0 END) AS s20,
                        SUM(CASE WHEN [size] = 40 THEN 1 ELSE 0 END) AS s40,
                        SUM(CASE WHEN [size] = 45 THEN 1 ELSE 0 END) AS s45
                 FROM exportItem
                 WHERE loaded = 1 AND datepart(yyyy, loadon) = @year
                 GROUP BY datepart(mm, loadon)) x ON x.m = mo.m
ORDER BY mo.m
GO

-- import containers discharged, by size
CREATE PROCEDURE dbo.UDF_YearlyImportSumm @year int
AS
SELECT mo.[Month], isnull(x.s20, 0) AS Size20, isnull(x.s40, 0) AS Size40, isnull(x.s45, 0) AS Size45
FROM (SELECT 1 AS m, 'Jan' AS [Month] UNION ALL SELECT 2, 'Feb' UNION ALL SELECT 3, 'Mar' UNION ALL SELECT 4, 'Apr'
      UNION ALL SELECT 5, 'May' UNION ALL SELECT 6, 'Jun' UNION ALL SELECT 7, 'Jul' UNION ALL SELECT 8, 'Aug'
      UNION ALL SELECT 9, 'Sep' UNION ALL SELECT 10, 'Oct' UNION ALL SELECT 11, 'Nov' UNION ALL SELECT 12, 'Dec') mo
LEFT OUTER JOIN (SELECT datepart(mm, unloadon) AS m,
                        SUM(CASE WHEN [size] = 20 THEN 1 ELSE 0 END) AS s20,
                        SUM(CASE WHEN [size] = 40 THEN 1 ELSE 0 END) AS s40,
                        SUM(CASE WHEN [size] = 45 THEN 1 ELSE 0 END) AS s45
                 FROM importItem
                 WHERE unloaded = 1 AND datepart(yyyy, unloadon) = @year
                 GROUP BY datepart(mm, unloadon)) x ON x.m = mo.m
ORDER BY mo.m
GO

-- gate passes checked in, IN and OUT
CREATE PROCEDURE dbo.UDF_YearlyGatePassSumm @year int
AS
SELECT mo.[Month], isnull(x.gin, 0) AS GateIn, isnull(x.gout, 0) AS GateOut
FROM (SELECT 1 AS m, 'Jan' AS [Month] UNION ALL SELECT 2, 'Feb' UNION ALL SELECT 3, 'Mar' UNION ALL SELECT 4, 'Apr'
      UNION ALL SELECT 5, 'May' UNION ALL SELECT 6, 'Jun' UNION ALL SELECT 7, 'Jul' UNION ALL SELECT 8, 'Aug'
      UNION ALL SELECT 9, 'Sep' UNION ALL SELECT 10, 'Oct' UNION ALL SELECT 11, 'Nov' UNION ALL SELECT 12, 'Dec') mo
LEFT OUTER JOIN (SELECT datepart(mm, checkinOn) AS m,
                        SUM(CASE WHEN gateType = 'IN' THEN 1 ELSE 0 END) AS gin,
                        SUM(CASE WHEN gateType = 'OUT' THEN 1 ELSE 0 END) AS gout
                 FROM gatepass
                 WHERE checkedin = 1 AND datepart(yyyy, checkinOn) = @year
                 GROUP BY datepart(mm, checkinOn)) x ON x.m = mo.m
ORDER BY mo.m
GO

-- gate passes checked in, IN and OUT by size
CREATE PROCEDURE dbo.UDF_YearlyGatePassDetails @year int
AS
SELECT mo.[Month], isnull(x.in20, 0) AS In20, isnull(x.in40, 0) AS In40, isnull(x.in45, 0) AS In45,
       isnull(x.out20, 0) AS Out20, isnull(x.out40, 0) AS Out40, isnull(x.out45, 0) AS Out45
FROM (SELECT 1 AS m, 'Jan' AS [Month] UNION ALL SELECT 2, 'Feb' UNION ALL SELECT 3, 'Mar' UNION ALL SELECT 4, 'Apr'
      UNION ALL SELECT 5, 'May' UNION ALL SELECT 6, 'Jun' UNION ALL SELECT 7, 'Jul' UNION ALL SELECT 8, 'Aug'
      UNION ALL SELECT 9, 'Sep' UNION ALL SELECT 10, 'Oct' UNION ALL SELECT 11, 'Nov' UNION ALL SELECT 12, 'Dec') mo
LEFT OUTER JOIN (SELECT datepart(mm, checkinOn) AS m,
                        SUM(CASE WHEN gateType = 'IN' AND [size] = 20 THEN 1 ELSE 0 END) AS in20,
                        SUM(CASE WHEN gateType = 'IN' AND [size] = 40 THEN 1 ELSE 0 END) AS in40,
                        SUM(CASE WHEN gateType = 'IN' AND [size] = 45 THEN 1 ELSE 0 END) AS in45,
                        SUM(CASE WHEN gateType = 'OUT' AND [size] = 20 THEN 1 ELSE 0 END) AS out20,
                        SUM(CASE WHEN gateType = 'OUT' AND [size] = 40 THEN 1 ELSE 0 END) AS out40,
                        SUM(CASE WHEN gateType = 'OUT' AND [size] = 45 THEN 1 ELSE 0 END) AS out45
                 FROM gatepass
                 WHERE checkedin = 1 AND datepart(yyyy, checkinOn) = @year
                 GROUP BY datepart(mm, checkinOn)) x ON x.m = mo.m
ORDER BY mo.m
GO

-- containers now in the yard, per block (with the block's capacity)
CREATE PROCEDURE dbo.UDF_GetYardUsage
AS
SELECT b.block, b.capacity, COUNT(y.containerno) AS used
FROM locationBlock b
LEFT OUTER JOIN (SELECT DISTINCT l.block, c.containerno
                 FROM locationCY l INNER JOIN contCurrentCY c ON c.containerno = l.containerNo) y ON y.block = b.block
GROUP BY b.block, b.capacity
ORDER BY b.block
GO
