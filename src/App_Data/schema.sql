-- The radiology appointment database, read by Cylaza.Mediware.CAS.Core.
-- Dates are 'YYYY-MM-DD' text, times of day 'HH:MM' text.

CREATE TABLE Machines (
    MachineCode TEXT PRIMARY KEY,
    MachineName TEXT NOT NULL,
    MachineType TEXT NOT NULL,                 -- 'R' for radiology
    HoCode      TEXT NOT NULL                  -- the hospital
);

-- A session of a machine, held on every day from FromDate to ToDate.
CREATE TABLE MachineSchedules (
    ScheduleNo     INTEGER PRIMARY KEY,
    MachineCode    TEXT NOT NULL REFERENCES Machines,
    FromDate       TEXT NOT NULL,
    ToDate         TEXT NOT NULL,
    FromTime       TEXT NOT NULL,
    ToTime         TEXT NOT NULL,
    SlotDuation    INTEGER NOT NULL,           -- minutes
    ISBREAK        TEXT NOT NULL DEFAULT 'N',
    BreakStartTime TEXT,
    BreakEndTime   TEXT
);

CREATE TABLE Appointments (
    BK_SLNO        INTEGER PRIMARY KEY,
    EQ_CODE        TEXT NOT NULL REFERENCES Machines,
    HoCode         TEXT NOT NULL,
    BookDate       TEXT NOT NULL,
    BOOK_FRMTIME   TEXT NOT NULL,
    BOOK_TOTIME    TEXT NOT NULL,
    BOOK_CANCEL    TEXT NOT NULL DEFAULT 'N',
    CONFIRMAPP     TEXT NOT NULL DEFAULT 'N',
    PTC_NAME       TEXT NOT NULL,
    PT_NO          TEXT,                       -- null for a new patient
    PTC_MARK       TEXT,                       -- set when the patient arrives
    EMERGENCY_MARK TEXT NOT NULL DEFAULT 'N',
    IP_NO          TEXT,                       -- null for an outpatient
    pttype         TEXT                        -- 'VI', 'VV' or null
);

CREATE TABLE SlotBlocks (
    EQ_BLOCK_NO      INTEGER PRIMARY KEY,
    EQ_CODE          TEXT NOT NULL REFERENCES Machines,
    BlockDate        TEXT NOT NULL,
    EQ_BLOCKFROMTIME TEXT NOT NULL,
    EQ_BLOCKTOTIME   TEXT NOT NULL,
    BLOCK_CANCEL     TEXT NOT NULL DEFAULT 'N',
    REMARKS          TEXT
);

-- The menu items granted to a user at a hospital, in a module ('RD') and menu type ('S').
CREATE TABLE UserMenuRights (
    HoCode         TEXT NOT NULL,
    UserCode       TEXT NOT NULL,
    Module         TEXT NOT NULL,
    MenuType       TEXT NOT NULL,
    CMENU_UNIQUEID TEXT NOT NULL
);

CREATE TABLE Doctors (
    DoCode     TEXT PRIMARY KEY,
    DocName    TEXT NOT NULL,
    Speciality TEXT NOT NULL
);
