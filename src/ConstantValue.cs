/*
 * World-unit sizes; NodeVarientContainer adds TotalReservedHud to each measured grid height.
 */
using UnityEngine;

public static class ConstantValue
{
    public static float BannerAddHeight = 1.0f;
    public static float TotalReservedHud = 2.5f;

}
