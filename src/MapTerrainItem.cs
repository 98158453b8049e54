/*
 * Maps a terrain cell's Pos to a 2D point on a nine-column grid.
 */
using UnityEngine;

public class MapTerrainItem {
    public int Pos;

    public int Status;

    public string Name;

    public bool IsShow() {
        return Status == 1;
    }

    public Vector2 GetTerrainItemPosition() {
        // 正中心起始坐标(50,-36)间隔为100
        const float deltaValue = 100.0f;

        // For example, Pos 10 gives column 1 and row 1, so the point is (150, -136).
        int x = Pos % 9;
        int y = Pos / 9;
        return new Vector2(50.0f + (x * deltaValue), -36.0f - y * deltaValue);
    }
}
