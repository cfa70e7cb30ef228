/*
 * Image encodings for camera output, where JPG is 0 and PNG is 1.
 */
using UnityEngine;

public enum AndroidCameraImageFormat
{
	JPG,
	PNG
}
