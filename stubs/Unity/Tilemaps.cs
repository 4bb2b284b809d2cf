// Stand-in for the Unity engine (UnityEngine.Tilemaps): a tilemap is a dictionary of cells on the game's
// 0.1-unit grid; a point on a cell border belongs to the cell above or to the right of it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject { }

    public class Tile : TileBase
    {
        public Sprite sprite;
    }

    public class Tilemap : Component
    {
        public const float CellSize = 0.1f;
        readonly Dictionary<Vector3Int, TileBase> cells = new Dictionary<Vector3Int, TileBase>();

        static int Cell(float v) => (int)Math.Floor(v / (double)CellSize + 1e-3);
        public Vector3Int WorldToCell(Vector3 p)
        {
            Vector3 local = p - transform.position;
            return new Vector3Int(Cell(local.x), Cell(local.y), 0);
        }

        public void SetTile(Vector3Int c, TileBase tile)
        {
            c.z = 0;
            if (tile == null) cells.Remove(c);
            else cells[c] = tile;
        }
        public TileBase GetTile(Vector3Int c) => cells.TryGetValue(new Vector3Int(c.x, c.y, 0), out TileBase t) ? t : null;
        public bool HasTile(Vector3Int c) => GetTile(c) != null;
        public Sprite GetSprite(Vector3Int c) => (GetTile(c) as Tile)?.sprite;

        internal override Component CloneFor(GameObject owner)
        {
            var t = new Tilemap();
            t.gameObject = owner;
            foreach (var kv in cells) t.cells[kv.Key] = kv.Value;
            return t;
        }
    }


    /// <summary>Hits where the tilemap on the same object holds a tile.</summary>
    public class TilemapCollider2D : Collider2D
    {
        internal override bool Contains(Vector2 p)
        {
            Tilemap map = GetComponent<Tilemap>();
            return map != null && map.HasTile(map.WorldToCell(p - offset));
        }
    }
}
