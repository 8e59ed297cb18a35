/*
 * Computes each tile's local position once in GridInit for GameManager to place boxes. Tiles are
 * 130 by 130 with 21 and 15 gaps, centred on the origin and shifted down 15.
 */
using UnityEngine;

public static class GridManager {
    public static Vector2[,] vArrayTilePos;
    static int Image_Width = 130;
    static int Image_Height = 130;
    public static void GridInit()
    {
        int tileCountRow = Defines.TilteCount_Row;
        int tileCountCol = Defines.TilteCount_Col;

        vArrayTilePos = new Vector2[tileCountRow, tileCountCol];

        int magrinX = 21; // x간격 
        int magrinY = 15; // y간격

        int startX = 0;
        int startY = -15;

        // Half the grid width minus half a tile; for 4 columns, (520 + 63) / 2 - 65 = 226, so
        // columns land at -226, -75, 76 and 227.
        int initPosX = (Image_Width * tileCountCol + magrinX * (tileCountCol - 1)) / 2 - Image_Width / 2;
        int initPosY = (Image_Height * tileCountRow + magrinY * (tileCountRow - 1)) / 2 - Image_Height / 2;

        for (int nRow = 0; nRow < tileCountRow; ++nRow)
        {
            for (int nCol = 0; nCol < tileCountCol; ++nCol)
            {
                vArrayTilePos[nRow, nCol] = new Vector2(nCol, -nRow);

                vArrayTilePos[nRow, nCol].x = vArrayTilePos[nRow, nCol].x * Image_Width + magrinX * nCol - initPosX + startX;
                vArrayTilePos[nRow, nCol].y = vArrayTilePos[nRow, nCol].y * Image_Height - magrinY * nRow + initPosY + startY;
            }
        }
    }
}
