-- Tables and stored procedures that TraceListeners/DatabaseTraceListener.cs calls, for MariaDB
-- (the procedure and parameter names are those of the listener). Run again safely.
CREATE TABLE IF NOT EXISTS Log (
    LogID BIGINT AUTO_INCREMENT PRIMARY KEY,
    EventID INT,
    Priority INT,
    Severity VARCHAR(32),
    Title VARCHAR(256),
    Timestamp DATETIME(3),
    MachineName VARCHAR(256),
    AppDomainName VARCHAR(512),
    ProcessID VARCHAR(256),
    ProcessName VARCHAR(512),
    ThreadName VARCHAR(512),
    Win32ThreadId VARCHAR(128),
    Message TEXT,
    FormattedMessage TEXT,
    UserId BIGINT NULL,
    ClientIP VARCHAR(64) NULL,
    OrderId BIGINT NULL
);

CREATE TABLE IF NOT EXISTS LogCategory (
    LogID BIGINT NOT NULL,
    CategoryName VARCHAR(64) NOT NULL
);

DROP PROCEDURE IF EXISTS cms_WriteLog;
DROP PROCEDURE IF EXISTS ecom_WriteLog;
DROP PROCEDURE IF EXISTS cms_AddCategory;

DELIMITER //

CREATE PROCEDURE cms_WriteLog(
    IN eventID INT, IN priority INT, IN severity VARCHAR(32), IN title VARCHAR(256), IN `timestamp` DATETIME(3),
    IN machineName VARCHAR(256), IN AppDomainName VARCHAR(512), IN ProcessID VARCHAR(256), IN ProcessName VARCHAR(512),
    IN ThreadName VARCHAR(512), IN Win32ThreadId VARCHAR(128), IN message TEXT, IN formattedmessage TEXT,
    IN UserId BIGINT, IN ClientIP VARCHAR(64), OUT LogId BIGINT)
BEGIN
    INSERT INTO Log (EventID, Priority, Severity, Title, Timestamp, MachineName, AppDomainName, ProcessID, ProcessName,
                     ThreadName, Win32ThreadId, Message, FormattedMessage, UserId, ClientIP)
    VALUES (eventID, priority, severity, title, `timestamp`, machineName, AppDomainName, ProcessID, ProcessName,
            ThreadName, Win32ThreadId, message, formattedmessage, UserId, ClientIP);
    SET LogId = LAST_INSERT_ID();
END //

CREATE PROCEDURE ecom_WriteLog(
    IN eventID INT, IN priority INT, IN severity VARCHAR(32), IN title VARCHAR(256), IN `timestamp` DATETIME(3),
    IN machineName VARCHAR(256), IN AppDomainName VARCHAR(512), IN ProcessID VARCHAR(256), IN ProcessName VARCHAR(512),
    IN ThreadName VARCHAR(512), IN Win32ThreadId VARCHAR(128), IN message TEXT, IN formattedmessage TEXT,
    IN UserId BIGINT, IN ClientIP VARCHAR(64), IN OrderId BIGINT, OUT LogId BIGINT)
BEGIN
    INSERT INTO Log (EventID, Priority, Severity, Title, Timestamp, MachineName, AppDomainName, ProcessID, ProcessName,
                     ThreadName, Win32ThreadId, Message, FormattedMessage, UserId, ClientIP, OrderId)
    VALUES (eventID, priority, severity, title, `timestamp`, machineName, AppDomainName, ProcessID, ProcessName,
            ThreadName, Win32ThreadId, message, formattedmessage, UserId, ClientIP, OrderId);
    SET LogId = LAST_INSERT_ID();
END //

CREATE PROCEDURE cms_AddCategory(IN categoryName VARCHAR(64), IN logID BIGINT)
BEGIN
    INSERT INTO LogCategory (LogID, CategoryName) VALUES (logID, categoryName);
END //

DELIMITER ;
