/*
 * Adds no members to AbstractFSM; only its type is distinct.
 */
using UnityEngine;

public class RootFSM : AbstractFSM
{
}
