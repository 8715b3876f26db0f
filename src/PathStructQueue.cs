/*
 * Holds a transform and two grid squares together as one value-type record.
 */
using UnityEngine;

struct PathStructQueue
{
    public Transform trans;
    public GridGenerator.GridSquare i;
    public GridGenerator.GridSquare f;
}
