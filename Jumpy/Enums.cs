/*
 * Holds the jump and climb direction enums in one static class.
 */
using UnityEngine;


public static class Enums
{
    public enum JumpDirectionEnum { Left, Right }
    public enum ClimbDirectionEnum { Up, Down }
}
