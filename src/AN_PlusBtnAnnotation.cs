/*
 * Lists three annotation styles: none is 0, bubble 1 and inline 2.
 */
using UnityEngine;

public enum AN_PlusBtnAnnotation
{
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
