-- The table that Mono's SqliteMembershipProvider reads and writes; run.sh creates aspnetdb.sqlite from it.
CREATE TABLE Users (
    pId CHAR(36) NOT NULL PRIMARY KEY,
    Username VARCHAR(255) NOT NULL,
    ApplicationName VARCHAR(255) NOT NULL,
    Email VARCHAR(128),
    Comment VARCHAR(128),
    Password VARCHAR(255) NOT NULL,
    PasswordQuestion VARCHAR(255),
    PasswordAnswer VARCHAR(255),
    IsApproved BOOLEAN,
    LastActivityDate DATETIME,
    LastLoginDate DATETIME,
    LastPasswordChangedDate DATETIME,
    CreationDate DATETIME,
    IsLockedOut BOOLEAN,
    LastLockedOutDate DATETIME,
    FailedPasswordAttemptCount INTEGER,
    FailedPasswordAttemptWindowStart DATETIME,
    FailedPasswordAnswerAttemptCount INTEGER,
    FailedPasswordAnswerAttemptWindowStart DATETIME,
    UNIQUE (Username, ApplicationName)
);
