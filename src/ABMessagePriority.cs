/*
 * Message priority levels. Each is its own bit, so several can be combined into one mask.
 */
using UnityEngine;

public enum ABMessagePriority
{
	Priority_RealTime = 0x1,
	Priority_High = 0x2,
	Priority_Normal = 0x4,
	Priority_Low = 0x8
}
