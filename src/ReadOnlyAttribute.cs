/*
 * Marker attribute for fields; ClickablePageArea tags its serialized metadata with it.
 */
using UnityEngine;
public class ReadOnlyAttribute : PropertyAttribute
{
}
