-- The tables that the project's SQL names; plain SQL that SQL Server and the SQLite stand-in both run.
CREATE TABLE cysalinOpenEstimateSetting (
    cysalinYear INT NOT NULL PRIMARY KEY,
    cysalinMidYStart DATETIME NULL,
    cysalinMidYEnd DATETIME NULL,
    cysalinLastYStart DATETIME NULL,
    cysalinLastYEnd DATETIME NULL,
    IsOpenEstimate NVARCHAR(10) NULL,
    IsMidOrLast NVARCHAR(10) NULL
);

CREATE TABLE cysalinPayeeGroupName (
    cysalinPayeeGroupNo INT NOT NULL PRIMARY KEY,
    cysalinPayeeGroupName NVARCHAR(50) NULL
);

-- A user's right (Mod) on a menu; no row, no right.
CREATE TABLE sysMenuBase (
    MenuID NVARCHAR(50) NOT NULL,
    UserSysNo SMALLINT NOT NULL,
    Mod NVARCHAR(10) NOT NULL,
    PRIMARY KEY (MenuID, UserSysNo)
);
