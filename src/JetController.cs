/*
 * Holds the jetSpawnPoints index that a jet returns to when turned back.
 */
using UnityEngine;
public class JetController : MonoBehaviour
{
    public int exitDirection { get; set; }
}
