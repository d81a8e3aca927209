/*
 * Twelve month names as enum values, numbered zero (January) through eleven (December).
 */
using UnityEngine;

public enum AndroidMonth {
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER
	
}
