/*
 * Enums for camera capture size, license check outcomes and activity result codes, each member
 * fixed to an explicit integer so casts from raw codes land on the intended member.
 */
using UnityEngine;

public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}

public enum AN_LicenseRequestResult {
	RESULT_LICENSED = 0,
	RESULT_RETRY = 1,
	RESULT_NOT_LICENSED = 2,
	ERROR_CHECK_IN_PROGRESS = 3,
	ERROR_INVALID_PACKAGE_NAME = 4,
	ERROR_INVALID_PUBLIC_KEY = 5,
	ERROR_MISSING_PERMISSION = 6,
	ERROR_NON_MATCHING_UID = 7,
	ERROR_NOT_MARKET_MANAGED = 8,
	ERROR_UNKNOWN = 9
}

public enum AdroidActivityResultCodes {
	/// <summary>
	/// RESULT_OK is -1, so zero means canceled here.
	/// </summary>
	RESULT_OK  = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
