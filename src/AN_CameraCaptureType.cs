/*
 * Names two camera capture sizes: a thumbnail or a full-size photo.
 */
using UnityEngine;


public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}
