/*
 * Four lowercase profile image size names: large, normal, small and square.
 */
using UnityEngine;

public enum FacebookProfileImageSize {
    large,
    normal,
    small,
    square
}
