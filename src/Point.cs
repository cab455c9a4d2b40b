/*
 * A singly linked node holding a Vector3 and a reference to the next node.
 */
using UnityEngine;

class Point
{
    public Vector3 p;
    public Point next;
}
