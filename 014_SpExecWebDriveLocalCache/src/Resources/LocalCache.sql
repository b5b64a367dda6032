-- Schema of the empty local cache database (LocalCache.sdf, a SQLite file embedded as
-- SpExec.WebDrive.LocalCache.Resources.LocalCache.sdf). Rebuild it with:
--   rm -f LocalCache.sdf && sqlite3 LocalCache.sdf < LocalCache.sql
-- Text keys compare case-insensitively, as SQL Server Compact's default collation does.
PRAGMA page_size = 512;
-- Readers do not block writers in WAL mode (the mode is kept in the file): a query on one
-- connection may be open while another connection saves, as SQL Server Compact allowed.
PRAGMA journal_mode = WAL;

CREATE TABLE CacheItem (
    DictationId uniqueidentifier NOT NULL PRIMARY KEY,
    FileName nvarchar(260) NOT NULL COLLATE NOCASE,
    Hierarchy nvarchar(260) NOT NULL COLLATE NOCASE,
    Hash blob NULL,
    Operation tinyint NULL,
    SubscriptionId int NOT NULL,
    IsDirty bit NOT NULL,
    IsNewlyArrived bit NOT NULL,
    WebDriveFolderId uniqueidentifier NOT NULL,
    IsBackgroundProcessed bit NOT NULL,
    BeginUploadStarted datetime NULL DEFAULT NULL
);

CREATE TABLE CacheItemToUpload (
    DictationId uniqueidentifier NOT NULL PRIMARY KEY
        REFERENCES CacheItem (DictationId) ON DELETE CASCADE,
    AccountName nvarchar(256) NOT NULL COLLATE NOCASE,
    QueuedTime datetime NOT NULL,
    Priority tinyint NOT NULL
);

CREATE TABLE OldCacheItemBeforeUpdate (
    DictationId uniqueidentifier NOT NULL PRIMARY KEY,
    FileName nvarchar(260) NOT NULL COLLATE NOCASE,
    Hierarchy nvarchar(260) NOT NULL COLLATE NOCASE,
    WebDriveFolderId uniqueidentifier NOT NULL,
    SubscriptionId int NOT NULL,
    Hash blob NULL
);

-- SQLite enforces foreign keys only on connections that ask for it, so the cascade is also
-- kept by a trigger that acts on every connection.
CREATE TRIGGER CacheItem_CascadeDelete AFTER DELETE ON CacheItem
BEGIN
    DELETE FROM CacheItemToUpload WHERE DictationId = old.DictationId;
END;
