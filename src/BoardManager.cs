/*
 * Builds the level board. GameManager calls SetupScene once at startup, and it writes tileBase
 * into tileMap along one vertical line.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Tilemaps;


public class BoardManager : MonoBehaviour
{
    [Serializable]
    public class Count
    {
        public int minimum;
        public int maximum;

    }
    
    public Tilemap tileMap;
    public TileBase tileBase;
    public int columns = 8;
    public int rows = 8;
    public BoardManager.Count wallCount = new BoardManager.Count { minimum = 5, maximum = 9 };
    public BoardManager.Count pickUpCount = new BoardManager.Count { minimum = 5, maximum = 9 };
    public BoardManager.Count enemyCount = new BoardManager.Count { minimum = 5, maximum = 9 };
    public GameObject[] floorTiles;
    public GameObject[] wallTiles;
    public GameObject[] pickUpTiles;
    public GameObject[] enemies;

    
    public void SetupScene()
    {
        //Placer mur-tiles på brædtet
        for (int x = -17; x < columns; x++)
        {
            for (int y = -7; y < rows; y++)
            {
                //Generer mur når x er 0. 
                if (x == 0)
                {
                    {
                        tileMap.SetTile(new Vector3Int(x, y, 0), tileBase);
                    }

                }
            }
        }
    }
}
