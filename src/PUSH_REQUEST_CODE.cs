/*
 * Defines three numbered request codes: RANDOM, FULL and NOTIFI3.
 */
using UnityEngine;

public enum PUSH_REQUEST_CODE
{
	RANDOM = 1,
	FULL = 2,
	NOTIFI3 = 3
};
