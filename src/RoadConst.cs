/// <summary>
/// 主道宽1.8m，支道宽1.5m
/// </summary>
public class RoadConst 
{
    //一条路的长度
    public static float RoadEachLength = 44;//单位：m


    // 主道的宽度
    public static float MainWidth = 1.8f;

    // 支道的宽度
    public static float SecondaryWidth = 1.5f;

    // 左主道的中心
    public static float MainLeft_Center = -MainWidth;

    // 中主道的中心
    public static float MainMiddle_Center = 0;

    // 右主道的中心
    public static float MainRight_Center = -MainLeft_Center;

    // 主游戏道的左边框
    public static float MainLeft_LeftBorder = MainLeft_Center - MainWidth * 0.5f;

    // 主游戏道的右边框
    public static float MainLeft_RightBorder = MainLeft_Center + MainWidth * 0.5f;

    // 主游戏道的左边框
    public static float MainMiddle_LeftBorder = MainLeft_RightBorder;

    // 主游戏道的右边框
    public static float MainMiddle_RightBorder = MainMiddle_Center + MainWidth * 0.5f;

    // 主游戏道的左边框
    public static float MainRight_LeftBorder = MainMiddle_RightBorder;

    // 主游戏道的右边框
    public static float MainRight_RightBorder = MainRight_Center + MainWidth * 0.5f;


    // 计算支道中心点坐标
    public static float SecondaryLeft_Center(MainType mainType)
    {
        // The left secondary lane is placed flush against the left edge of the leftmost main lane
        // that mainType contains. Its center is that lane's center minus half a main width minus
        // half a secondary width.
        switch (mainType)
        {
            case MainType.Left:
            case MainType.Left_Middle:
            case MainType.Left_Middle_Right:
                // With the standard widths this is -1.8 - 0.9 - 0.75 = -3.45.
                return MainLeft_Center - MainWidth / 2 - SecondaryWidth / 2;

            case MainType.Middle:
            case MainType.Middle_Right:
                // 0 - 0.9 - 0.75 = -1.65, so the lane covers -2.4 to -0.9, inside the band the
                // fixed left main lane would occupy.
                return MainMiddle_Center - MainWidth / 2 - SecondaryWidth / 2;

            case MainType.Right:
                // 1.8 - 0.9 - 0.75 = 0.15, which lies inside the fixed middle main lane's band.
                return MainRight_Center - MainWidth / 2 - SecondaryWidth / 2;

            default:
                // Any value not listed above throws, such as a zero value or a combination none of
                // the cases name. The border methods and GetCenterX inherit this, because they all
                // call this method.
                throw new System.Exception("错误的主道类型");
        }
    }

    // 计算支道中心点坐标
    public static float SecondaryRight_Center(MainType mainType)
    {
        // Mirror of SecondaryLeft_Center: the right secondary lane sits against the right edge of
        // the rightmost main lane present.
        switch (mainType)
        {
            case MainType.Right:
            case MainType.Middle_Right:
            case MainType.Left_Middle_Right:
                // 1.8 + 0.9 + 0.75 = 3.45.
                return MainRight_Center + MainWidth / 2 + SecondaryWidth / 2;

            case MainType.Middle:
            case MainType.Left_Middle:
                // 0 + 0.9 + 0.75 = 1.65, so the lane covers 0.9 to 2.4.
                return MainMiddle_Center + MainWidth / 2 + SecondaryWidth / 2;

            case MainType.Left:
                // -1.8 + 0.9 + 0.75 = -0.15.
                return MainLeft_Center + MainWidth / 2 + SecondaryWidth / 2;

            default:
                throw new System.Exception("错误的主道类型");
        }
    }

    // 支道的左边框
    public static float SecondaryLeft_LeftBorder(MainType mainType)
    {
        // The center is recomputed on every call, so an unlisted mainType throws here as well. For
        // Left_Middle_Right the edge is -3.45 - 0.75 = -4.2.
        return SecondaryLeft_Center(mainType) - SecondaryWidth * 0.5f;
    }

    // 支道的右边框
    public static float SecondaryLeft_RightBorder(MainType mainType)
    {
        // For Left_Middle_Right this is -3.45 + 0.75 = -2.7, equal to MainLeft_LeftBorder, so the
        // secondary and main lanes meet without a gap.
        return SecondaryLeft_Center(mainType) + SecondaryWidth * 0.5f;
    }

    // 支道的左边框
    public static float SecondaryRight_LeftBorder(MainType mainType)
    {
        // For Middle this is 1.65 - 0.75 = 0.9, the right edge of the middle main lane.
        return SecondaryRight_Center(mainType) - SecondaryWidth * 0.5f;
    }

    // 支道的右边框
    public static float SecondaryRight_RightBorder(MainType mainType)
    {
        // For Left_Middle_Right this is 3.45 + 0.75 = 4.2.
        return SecondaryRight_Center(mainType) + SecondaryWidth * 0.5f;
    }


    /// <summary>
    /// Maps a lane to its center x. mainType only affects the two secondary lanes, because main
    /// lane centers are fixed at -1.8, 0 and 1.8. RoadPosition.Null and any other unlisted position
    /// throw.
    /// </summary>
    public static float GetCenterX(RoadPosition roadPostion, MainType mainType)
    {
        switch (roadPostion)
        {
            case RoadPosition.SecondaryLeft:
                return RoadConst.SecondaryLeft_Center(mainType);

            case RoadPosition.MainLeft:
                return RoadConst.MainLeft_Center;

            case RoadPosition.MainMiddle:
                return RoadConst.MainMiddle_Center;

            case RoadPosition.MainRight:
                return RoadConst.MainRight_Center;

            case RoadPosition.SecondaryRight:
                return RoadConst.SecondaryRight_Center(mainType);

            default:
                throw new System.Exception("错误的主道类型");
        }
    }


    /// <summary>
    /// Same dispatch as GetCenterX but returns the lane's left edge. Main lane left edges are fixed
    /// at -2.7, -0.9 and 0.9 for left, middle and right.
    /// </summary>
    public static float GetLeftBorderX(RoadPosition roadPostion, MainType mainType)
    {
        switch (roadPostion)
        {
            case RoadPosition.SecondaryLeft:
                return RoadConst.SecondaryLeft_LeftBorder(mainType);

            case RoadPosition.MainLeft:
                return RoadConst.MainLeft_LeftBorder;

            case RoadPosition.MainMiddle:
                return RoadConst.MainMiddle_LeftBorder;

            case RoadPosition.MainRight:
                return RoadConst.MainRight_LeftBorder;

            case RoadPosition.SecondaryRight:
                return RoadConst.SecondaryRight_LeftBorder(mainType);

            default:
                throw new System.Exception("错误的主道类型");
        }
    }

    /// <summary>
    /// Right-edge counterpart of GetLeftBorderX; the fixed main lane right edges are -0.9, 0.9 and
    /// 2.7.
    /// </summary>
    public static float GetRightBorderX(RoadPosition roadPostion, MainType mainType)
    {
        switch (roadPostion)
        {
            case RoadPosition.SecondaryLeft:
                return RoadConst.SecondaryLeft_RightBorder(mainType);

            case RoadPosition.MainLeft:
                return RoadConst.MainLeft_RightBorder;

            case RoadPosition.MainMiddle:
                return RoadConst.MainMiddle_RightBorder;

            case RoadPosition.MainRight:
                return RoadConst.MainRight_RightBorder;

            case RoadPosition.SecondaryRight:
                return RoadConst.SecondaryRight_RightBorder(mainType);

            default:
                throw new System.Exception("错误的主道类型");
        }
    }

    /// <summary>
    /// Parses a '|'-separated list of MainType names with Enum.Parse and combines them with bitwise
    /// OR. For example, "Left|Middle" yields MainType.Left | MainType.Middle. This reads the format
    /// ToString(MainType) writes.
    /// </summary>
    public static MainType GetMainType(string sType)
    {
        var parts = sType.Split('|');
        // A string without '|' is parsed directly, and Enum.Parse throws for an unknown name. An
        // empty string throws, and so does an empty segment such as the one in "Left|". A null
        // string throws when Split is called.
        if (parts.Length == 1)
            return (MainType)System.Enum.Parse(typeof(MainType), sType);

        // The result starts from zero so the OR holds only the listed parts. A repeated name such
        // as "Left|Left" changes nothing.
        MainType mainType = 0;
        for(int i = 0; i < parts.Length; i++)
        {
            // No part contains '|', so the recursive call always takes the single-name branch.
            mainType |= GetMainType(parts[i]);
        }
        return mainType;
    }

    /// <summary>
    /// 获取向左或向右移动后所在的道路位置
    /// </summary>
    /// <param name="roadPostion"></param>
    /// <param name="mainType"></param>
    /// <param name="secondaryType"></param>
    /// <param name="direction"></param>
    /// <param name="isIgnoreSecondaryType"></param>
    public static RoadPosition GetRoadPosition(RoadPosition roadPostion, MainType mainType, SecondaryType secondaryType, int direction, bool isIgnoreSecondaryType = false)
    {
        // direction is expected to be -1 (left), 1 (right) or 0 (stay). Any other value matches no
        // inner case and ends at the Null return at the bottom.
        if (direction == 0)
            return roadPostion;

        // A move between main lanes needs mainType to include both lanes. Otherwise the move skips
        // to the secondary lane on that side, allowed only if secondaryType is that side or All,
        // or if isIgnoreSecondaryType is true. Null means the move is not possible.
        switch (roadPostion)
        {
            case RoadPosition.SecondaryLeft:
                switch (direction)
                {
                    case -1:
                        // Nothing lies left of the left secondary lane.
                        return RoadPosition.Null;

                    case 1:
                        // Stepping right enters the leftmost main lane present, matching where
                        // SecondaryLeft_Center placed this lane. An unlisted mainType breaks out
                        // and returns Null.
                        switch (mainType)
                        {
                            case MainType.Left:
                            case MainType.Left_Middle:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainLeft;

                            case MainType.Middle:
                            case MainType.Middle_Right:
                                return RoadPosition.MainMiddle;

                            case MainType.Right:
                                return RoadPosition.MainRight;
                        }
                        break;
                }
                break;

            case RoadPosition.MainLeft:
                switch (direction)
                {
                    case -1:
                        // isIgnoreSecondaryType lets the move enter the secondary lane even when
                        // secondaryType does not open it.
                        if (isIgnoreSecondaryType)
                            return RoadPosition.SecondaryLeft;

                        switch (secondaryType)
                        {
                            case SecondaryType.Left:
                            case SecondaryType.All:
                                return RoadPosition.SecondaryLeft;

                            default:
                                return RoadPosition.Null;

                        }

                    case 1:
                        // Example: with mainType Left and secondaryType All, MainLeft moves
                        // straight to SecondaryRight, which sits right beside it at center -0.15.
                        switch (mainType)
                        {
                            case MainType.Left_Middle:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainMiddle;

                            default:
                                if (isIgnoreSecondaryType)
                                    return RoadPosition.SecondaryRight;

                                switch (secondaryType)
                                {
                                    case SecondaryType.Right:
                                    case SecondaryType.All:
                                        return RoadPosition.SecondaryRight;
                                    default:
                                        return RoadPosition.Null;
                                }
                        }
                }
                break;

            case RoadPosition.MainMiddle:
                switch (direction)
                {
                    case -1:
                        switch (mainType)
                        {
                            case MainType.Left_Middle:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainLeft;
                            default:
                                if (isIgnoreSecondaryType)
                                    return RoadPosition.SecondaryLeft;

                                // Example: on Middle_Right, moving left with secondaryType Right
                                // and no override returns Null, since only the right secondary
                                // lane is open.
                                switch (secondaryType)
                                {
                                    case SecondaryType.Left:
                                    case SecondaryType.All:
                                        return RoadPosition.SecondaryLeft;
                                    default:
                                        return RoadPosition.Null;
                                }
                        }

                    case 1:
                        switch (mainType)
                        {
                            case MainType.Middle_Right:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainRight;

                            default:
                                if (isIgnoreSecondaryType)
                                    return RoadPosition.SecondaryRight;

                                switch (secondaryType)
                                {
                                    case SecondaryType.Right:
                                    case SecondaryType.All:
                                        return RoadPosition.SecondaryRight;
                                    default:
                                        return RoadPosition.Null;
                                }
                        }
                }
                break;

            case RoadPosition.MainRight:
                switch (direction)
                {
                    case 1:
                        if (isIgnoreSecondaryType)
                            return RoadPosition.SecondaryRight;

                        switch (secondaryType)
                        {
                            case SecondaryType.Right:
                            case SecondaryType.All:
                                return RoadPosition.SecondaryRight;
                            default:
                                return RoadPosition.Null;
                        }

                    case -1:
                        // Only Middle_Right and Left_Middle_Right have a middle lane beside the
                        // right one. Otherwise the move goes to the left secondary lane, which for
                        // a Right-only road is centered at 0.15.
                        switch (mainType)
                        {
                            case MainType.Middle_Right:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainMiddle;

                            default:
                                if (isIgnoreSecondaryType)
                                    return RoadPosition.SecondaryLeft;

                                switch (secondaryType)
                                {
                                    case SecondaryType.Left:
                                    case SecondaryType.All:
                                        return RoadPosition.SecondaryLeft;

                                    default:
                                        return RoadPosition.Null;

                                }
                        }
                }
                break;

            case RoadPosition.SecondaryRight:
                switch (direction)
                {
                    case 1:
                        // Nothing lies right of the right secondary lane.
                        return RoadPosition.Null;

                    case -1:
                        // Stepping left enters the rightmost main lane present. An unlisted
                        // mainType breaks out and returns Null.
                        switch (mainType)
                        {
                            case MainType.Right:
                            case MainType.Middle_Right:
                            case MainType.Left_Middle_Right:
                                return RoadPosition.MainRight;

                            case MainType.Middle:
                            case MainType.Left_Middle:
                                return RoadPosition.MainMiddle;

                            case MainType.Left:
                                return RoadPosition.MainLeft;
                        }
                        break;
                }
                break;
        }

        // Reached when the position is Null or unlisted, or when an inner switch matched no case.
        return RoadPosition.Null;
    }

    /// <summary>
    /// Finds the lane containing x, testing the secondary lanes first because their bands depend on
    /// mainType and can cover the band of an absent main lane. For Middle, x = -1.5 lies in
    /// SecondaryLeft (-2.4 to -0.9) and also in the fixed MainLeft band (-2.7 to -0.9), and it
    /// resolves to SecondaryLeft.
    /// </summary>
    public static RoadPosition GetRoadPosition(float x, MainType mainType)
    {
        // 支道左
        if (x >= SecondaryLeft_LeftBorder(mainType) && x < SecondaryLeft_RightBorder(mainType))
        {
            return RoadPosition.SecondaryLeft;
        }

        // 支道右
        if (x >= SecondaryRight_LeftBorder(mainType) && x <= SecondaryRight_RightBorder(mainType))
        {
            // Each band includes its left edge and excludes its right, so a shared edge belongs to
            // the lane on its right. Only this right secondary test also includes its right edge,
            // so x = 4.2 on Left_Middle_Right still counts.
            return RoadPosition.SecondaryRight;
        }

        // 左
        if (x >= MainLeft_LeftBorder && x < MainLeft_RightBorder)
        {
            // Main lane bands are fixed and tested without regard to mainType. For example, x =
            // -0.9 fails this test and falls into MainMiddle.
            return RoadPosition.MainLeft;
        }

        // 中
        if (x >= MainMiddle_LeftBorder && x < MainMiddle_RightBorder)
        {
            return RoadPosition.MainMiddle;
        }

        // 右
        if (x >= MainRight_LeftBorder && x < MainRight_RightBorder)
        {
            return RoadPosition.MainRight;
        }

        //不存在
        return RoadPosition.Null;
    }

    /// <summary>
    /// 主道类型字符串
    /// </summary>
    /// <param name="mainType"></param>
    /// <returns></returns>
    public static string ToString(MainType mainType)
    {
        // Builds the '|'-separated text that GetMainType reads back. Left_Middle_Right recurses
        // through Left_Middle to give "Left|Middle|Right".
        switch (mainType)
        {
            case MainType.Left:
            case MainType.Middle:
            case MainType.Right:
                return System.Enum.GetName(typeof(MainType), mainType);

            case MainType.Left_Middle:
                return ToString(MainType.Left) + "|" + ToString(MainType.Middle);

            case MainType.Left_Middle_Right:
                return ToString(MainType.Left_Middle) + "|" + ToString(MainType.Right);

            case MainType.Middle_Right:
                return ToString(MainType.Middle) + "|" + ToString(MainType.Right);
        }

        // Any other value, such as zero, yields an empty string, which GetMainType cannot parse.
        return string.Empty;
    }

    /// <summary>
    /// 支道类型字符串
    /// </summary>
    /// <param name="secondaryType"></param>
    /// <returns></returns>
    public static string ToString(SecondaryType secondaryType)
    {
        // Enum.GetName returns null for a value with no name in SecondaryType, so callers may
        // receive null.
        return System.Enum.GetName(typeof(SecondaryType), secondaryType);
    }
}
