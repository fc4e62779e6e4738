-- ServiceLib's tables on SQLite (the stand-in for SQL Server): just the columns that its SQL reads or writes.
CREATE TABLE SR_ServiceResponsibility (
    ServiceRspnID INTEGER PRIMARY KEY,
    ServiceRspnName TEXT,
    Remark TEXT,
    FatherID TEXT,
    LayerID INTEGER,
    OrderID INTEGER,
    Flag TEXT,
    ServiceRspnNo TEXT,
    FlowID TEXT,
    Isdel INTEGER,
    AncestorID TEXT,
    AncestorName TEXT,
    StyleID INTEGER,
    ReportID INTEGER
);

-- A top item is its own path's start: AncestorID '|0|' and its own name as long name.
CREATE TRIGGER SR_ServiceResponsibility_Top AFTER INSERT ON SR_ServiceResponsibility WHEN NEW.LayerID = 1
BEGIN
    UPDATE SR_ServiceResponsibility SET AncestorID = '|0|', AncestorName = NEW.ServiceRspnName
    WHERE ServiceRspnID = NEW.ServiceRspnID;
END;

CREATE TABLE SR_ServiceResponsibility2Supplier (
    ID INTEGER PRIMARY KEY,
    ServiceRspnID INTEGER,
    SupplierID INTEGER,
    PrecinctID INTEGER,
    GroupID INTEGER,
    CompanyType TEXT
);

CREATE TABLE CRM_PurveyCompany (ID INTEGER PRIMARY KEY, CompanyName TEXT);

CREATE TABLE CRM_HouseInfo (ID INTEGER PRIMARY KEY, HouseName TEXT, ResKind INTEGER);

CREATE TABLE System_ParamValue (ParamTypeID TEXT, ParamValue TEXT, ParamValueName TEXT);

CREATE TABLE SR_ServiceResponsibility_Precinct (ServiceRspnID INTEGER, PrecinctID INTEGER);
