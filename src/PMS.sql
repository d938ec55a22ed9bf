-- The PMS database on MariaDB (standing in for SQL Server): the tables, the stored procedures the Add Transaction
-- page calls, and a small seed. Loading it again starts the database afresh.
DROP DATABASE IF EXISTS PMS;
CREATE DATABASE PMS;
CREATE USER IF NOT EXISTS 'pms'@'localhost' IDENTIFIED BY 'pms';
GRANT ALL ON PMS.* TO 'pms'@'localhost';
USE PMS;

CREATE TABLE tblScripMaster (
    nMarketSegmentId INT NOT NULL,
    nToken INT NOT NULL,
    sInstrument VARCHAR(20) NOT NULL,
    sSymbol VARCHAR(20) NOT NULL,
    sSeries VARCHAR(5) NOT NULL,
    sCompanyName VARCHAR(100) NOT NULL,
    PRIMARY KEY (nMarketSegmentId, nToken)
);

CREATE TABLE tblPortfolio (
    nPortfolioID INT AUTO_INCREMENT PRIMARY KEY,
    nUserUniqueId INT NOT NULL,
    sPortfolioName VARCHAR(50) NOT NULL
);

CREATE TABLE tblTransaction (
    nTransactionId INT AUTO_INCREMENT PRIMARY KEY,
    nPortfolioID INT NOT NULL,
    nBuySell INT NOT NULL,
    nPrincipleAgency INT NOT NULL,
    nMarketSegmentId INT NOT NULL,
    dtTransactionDate DATE NOT NULL,
    nToken INT NOT NULL,
    nTransType SMALLINT NOT NULL,
    nQuantity INT NOT NULL,
    dPrice DECIMAL(18, 2) NOT NULL,
    nTurnoverInd INT NOT NULL,
    sUserId VARCHAR(20) NOT NULL,
    sScripDesc VARCHAR(50) NOT NULL
);

DELIMITER //
CREATE PROCEDURE stp_PMSGetPortfolioDetails(IN pUserUniqueId INT)
BEGIN
    SELECT nPortfolioID, sPortfolioName FROM tblPortfolio WHERE nUserUniqueId = pUserUniqueId ORDER BY sPortfolioName;
END //

CREATE PROCEDURE stp_PMS_SymbolLookup(IN pMarketSegmentId INT, IN pInstrument VARCHAR(20), IN pToken INT,
    IN pSymbol VARCHAR(20), IN pSeries VARCHAR(5), IN pCompanyName VARCHAR(100))
BEGIN
    SELECT sInstrument, sSymbol, sSeries, nToken, sCompanyName, nMarketSegmentId
    FROM tblScripMaster
    WHERE nMarketSegmentId = pMarketSegmentId AND sInstrument = pInstrument
      AND (pToken = 0 OR nToken = pToken)
      AND sSymbol LIKE CONCAT(pSymbol, '%')
      AND (pSeries = '' OR sSeries = pSeries)
      AND sCompanyName LIKE CONCAT('%', pCompanyName, '%')
    ORDER BY sSymbol, sSeries;
END //

-- The quantity of a scrip still held in a portfolio: bought less sold
CREATE PROCEDURE stp_PMSGetBuyQuantity(IN pPortfolioID INT, IN pMarketSegmentId INT, IN pToken INT)
BEGIN
    SELECT COALESCE(SUM(CASE nTransType WHEN 1 THEN nQuantity ELSE -nQuantity END), 0)
    FROM tblTransaction
    WHERE nPortfolioID = pPortfolioID AND nMarketSegmentId = pMarketSegmentId AND nToken = pToken;
END //

-- pDate comes as MM/dd/yyyy
CREATE PROCEDURE stp_PMSAddUpdateTransaction(IN pPortfolioID INT, IN pBuySell INT, IN pPrincipleAgency INT,
    IN pMarketSegmentId INT, IN pDate VARCHAR(10), IN pToken INT, IN pTransType SMALLINT, IN pQuantity INT,
    IN pPrice DECIMAL(18, 2), IN pTurnoverInd INT, IN pUserId VARCHAR(20), IN pScripDesc VARCHAR(50))
BEGIN
    INSERT INTO tblTransaction (nPortfolioID, nBuySell, nPrincipleAgency, nMarketSegmentId, dtTransactionDate, nToken,
        nTransType, nQuantity, dPrice, nTurnoverInd, sUserId, sScripDesc)
    VALUES (pPortfolioID, pBuySell, pPrincipleAgency, pMarketSegmentId, STR_TO_DATE(pDate, '%m/%d/%Y'), pToken,
        pTransType, pQuantity, pPrice, pTurnoverInd, pUserId, pScripDesc);
END //
DELIMITER ;

INSERT INTO tblScripMaster VALUES
    (1, 2885, 'EQUITIES', 'RELIANCE', 'EQ', 'RELIANCE INDUSTRIES LTD'),
    (1, 553, 'EQUITIES', 'RELCAPITAL', 'EQ', 'RELIANCE CAPITAL LTD'),
    (1, 15355, 'EQUITIES', 'RELINFRA', 'EQ', 'RELIANCE INFRASTRUCTURE LTD'),
    (1, 11536, 'EQUITIES', 'TCS', 'EQ', 'TATA CONSULTANCY SERVICES LTD'),
    (1, 1594, 'EQUITIES', 'INFY', 'EQ', 'INFOSYS LTD'),
    (1, 1333, 'EQUITIES', 'HDFCBANK', 'EQ', 'HDFC BANK LTD'),
    (1, 4963, 'EQUITIES', 'ICICIBANK', 'EQ', 'ICICI BANK LTD'),
    (1, 3045, 'EQUITIES', 'SBIN', 'EQ', 'STATE BANK OF INDIA'),
    (1, 1660, 'EQUITIES', 'ITC', 'EQ', 'ITC LTD'),
    (1, 1922, 'EQUITIES', 'KOTAKBANK', 'EQ', 'KOTAK MAHINDRA BANK LTD'),
    (1, 11483, 'EQUITIES', 'LT', 'EQ', 'LARSEN & TOUBRO LTD'),
    (1, 3456, 'EQUITIES', 'TATAMOTORS', 'EQ', 'TATA MOTORS LTD'),
    (1, 3499, 'EQUITIES', 'TATASTEEL', 'EQ', 'TATA STEEL LTD'),
    (8, 500325, 'EQUITIES', 'RELIANCE', 'A', 'RELIANCE INDUSTRIES LTD'),
    (8, 532540, 'EQUITIES', 'TCS', 'A', 'TATA CONSULTANCY SERVICES LTD'),
    (8, 500209, 'EQUITIES', 'INFY', 'A', 'INFOSYS LTD');

INSERT INTO tblPortfolio (nUserUniqueId, sPortfolioName) VALUES (1, 'Long Term');
