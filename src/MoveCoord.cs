/*
 * Plain holder that pairs a direction value with a move count.
 */
using UnityEngine;

public class MoveCoord
{
	public int direction { get; set; }
	public int nrOfMoves { get; set; }
}
