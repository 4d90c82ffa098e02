/*
 * PlayerTwo derives from Manster and adds no members of its own.
 */
using UnityEngine;

public class PlayerTwo : Manster
{
}
