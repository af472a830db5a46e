/*
 * Component that only stores a chapter page index for its object.
 */
using EduUtils.Events;
using UnityEngine;

public class ContentButton : MonoBehaviour
{
    public int chapterPageIndex;
}
