/*
 * Delegate type that builds an array of game systems under a root Transform.
 */
using UnityEngine;

public delegate GameSystem[] InitialSysDelegate(Transform rootObj);
