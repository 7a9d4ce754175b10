/*
 * Caches the room's sprite and floor collider in Awake and derives where the player stands:
 * playerYpos and horizontal borders from the sprite bounds. It also holds per-room step reverb and
 * ambient light settings.
 */
using UnityEngine;

public class RoomData : MonoBehaviour {

    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public BoxCollider2D floorCollider;
    [HideInInspector]
    public float playerYpos;

    // room borders
    [HideInInspector]
    public RoomBorders roomBorders;
    public class RoomBorders
    {
        public readonly float minX;
        public readonly float maxX;
        public readonly Vector2 center;

        public RoomBorders(float minX, float maxX, Vector2 center)
        {
            this.minX = minX;
            this.maxX = maxX;
            this.center = center;
        }
    }

    public bool useReverbedSteps;

    [Range(0f, 1f)]
    public float roomAmbientIntensity = 0.1f;
    public Color roomAmbientLight = Color.white;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        floorCollider = GetComponent<BoxCollider2D>();

        // Floor top plus half the player's BoxCollider2D local height plus 0.101; for example
        // floor top 0 and height 1 give 0.601.
        playerYpos = floorCollider.bounds.max.y + Container.GameManager.Player.GetComponent<BoxCollider2D>().size.y / 2 + 0.101f;

        float worldSizeX = spriteRenderer.bounds.size.x;
        // Transform position plus or minus half the bounds width, so the borders fit the sprite
        // only when its pivot is centred; for example x 10 and width 8 give 6 to 14.
        float minX = spriteRenderer.transform.position.x - worldSizeX / 2;
        float maxX = spriteRenderer.transform.position.x + worldSizeX / 2;
        roomBorders = new RoomBorders(minX, maxX, spriteRenderer.transform.position);
    }
}
