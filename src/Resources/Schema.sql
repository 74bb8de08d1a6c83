-- Regenerate LEAP_Timesheet.sdf (SQLite, the engine behind System.Data.SqlServerCe here): cd src/Resources && rm -f LEAP_Timesheet.sdf && sqlite3 LEAP_Timesheet.sdf < Schema.sql
CREATE TABLE Firm (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FirmCode int NOT NULL DEFAULT 0,
    IsLockOut bit NOT NULL DEFAULT 0,
    IsResynch bit NOT NULL DEFAULT 0
);
CREATE INDEX IX_Firm_FirmCode ON Firm (FirmCode);
