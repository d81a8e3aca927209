/*
 * Enums for a games service: leaderboard time spans and collections, achievement types and states,
 * log levels, connection states, activity result codes, game request types and app-state status
 * codes. Where a member has no explicit value, it takes the previous member's value plus one, or
 * zero if it comes first.
 */
using UnityEngine;





public enum GPBoardTimeSpan
{
    TODAY = 0,
    WEEK = 1,
    ALL_TIME = 2
};

public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS = 1
};

public enum GPAchievementType
{
    TYPE_STANDARD,
    TYPE_INCREMENTAL
};

public enum GPAchievementState
{
    STATE_UNLOCKED,
    STATE_REVEALED,
    STATE_HIDDEN
}

public enum GPLogLevel
{
    /// <summary>
    /// VERBOSE is zero, so INFO, WARNING and ERROR become 1, 2 and 3.
    /// </summary>
    VERBOSE=0, INFO, WARNING, ERROR
};

public enum GPConnectionState
{
    STATE_UNCONFIGURED,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
};

public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	/// <summary>
	/// Service-specific codes start at 10001, well clear of the generic -1, 0 and 1.
	/// </summary>
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008,
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    /// <summary>
    /// TYPE_WISH follows TYPE_GIFT = 1 and so takes the value 2.
    /// </summary>
    TYPE_WISH
};

public enum GP_AppStateStatusCodes
{
    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA=3,
    STATUS_NETWORK_ERROR_NO_DATA=4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED=5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED=6,
    STATUS_DEVELOPER_ERROR = 7,
    /// <summary>
    /// The values jump from 7 to 14 here, and the write errors below start at 2000.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION=2000,
    STATUS_WRITE_SIZE_EXCEEDED=2001,
    STATUS_STATE_KEY_NOT_FOUND=2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED=2003
};
