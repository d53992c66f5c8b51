-- Database of the warehouse program for MySQL/MariaDB, at database version 1.0.
-- The program brings it up to the version it needs at the first login (DBUpdate).
-- Load it with: mysql -u root < db/schema.sql

CREATE DATABASE IF NOT EXISTS wms;
CREATE USER IF NOT EXISTS 'wms'@'localhost' IDENTIFIED BY 'wms';
GRANT ALL PRIVILEGES ON wms.* TO 'wms'@'localhost';

USE wms;

CREATE TABLE Roles (
    RoleDBID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    RoleName VARCHAR(50) NOT NULL
);

INSERT INTO Roles (RoleName) VALUES ('Admin'), ('SuperUser'), ('User');

CREATE TABLE Users (
    UserDBID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    UserName VARCHAR(50) NOT NULL,
    UserPW VARCHAR(255) NOT NULL,
    RoleName VARCHAR(50) NOT NULL,
    UserIsActive VARCHAR(3) NOT NULL DEFAULT 'yes'
);

-- UserPW holds the salted hash of the password wmsadmin (Crypto.HashPassword).
INSERT INTO Users (UserName, UserPW, RoleName, UserIsActive) VALUES ('wmsadmin', 'PBKDF2$cASiaWatog/qb+OAOgttwQ==$/wEo0h8RRmXliRrQUl9X+GCxkHdU9nW7ZMyyjTB4t9M=', 'Admin', 'yes');

CREATE TABLE Article (
    ArticleDBID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ArticleIsActive VARCHAR(3) NOT NULL DEFAULT 'yes',
    ArticleCreatedOnDateTime DATETIME NOT NULL,
    ArticleCreatedBy VARCHAR(50) NOT NULL,
    ArticleModifiedOnDateTime DATETIME NULL,
    ArticleModifiedBy VARCHAR(50) NULL,
    ArticleNr BIGINT NOT NULL,
    ArticleEANGTIN VARCHAR(50) NULL,
    ArticleName VARCHAR(255) NOT NULL,
    ArticleDescription TEXT NOT NULL,
    ArticleStockPlace VARCHAR(255) NULL,
    ArticleAmountInStock INT NOT NULL DEFAULT 0
);

CREATE TABLE Log (
    LogDate DATETIME NOT NULL,
    LogUser VARCHAR(50),
    LogTextShort TEXT,
    LogTextLong TEXT,
    LogTextOptional TEXT,
    LogLevelText VARCHAR(20)
);
