/*
 * A dropped pickup that is configured anew on each SetValue call. SetValue picks which child
 * sprite to show, may upgrade the value, and randomises a short launch arc. Update moves the item
 * along that arc for moveTime seconds, then hands it to the ground routine. After that, once it
 * has entered the player's magnet radius and the player's magnet is on, it accelerates toward the
 * player. Inside the collector radius it passes its def to the player and is released through
 * Game.GenericDead. Awake must run before SetValue, because SetValue indexes the sprites array
 * that Awake fills.
 */
using UnityEngine;
using System;


public class CollectItem : MonoBehaviour
{
	//
	//	Internal
	//

	[NonSerialized] private float collectSpeed = 2.0f;
	[NonSerialized] private float collectAccel = 10.0f;
	[NonSerialized] private bool isLaunching = true;
	[NonSerialized] private bool withinMagnet = false;
	[NonSerialized] private bool stayOnGround = false; // used to know where to stay once the magnet is released

	/// <summary>
	/// Used to determine where it stays on the floor
	/// </summary>
	[NonSerialized] private float timer; // used to determine where it stays on the floor

	[NonSerialized] private float speed;
	[NonSerialized] private float force;
	[NonSerialized] private float moveTime;
	[NonSerialized] private Vector2 moveVec;

	[NonSerialized] private CollectItemDef collectItemDef = null;
	


	[NonSerialized] public Transform[] sprites;

	[NonSerialized] public Transform[] spritesUpgrade;

    public Transform transform;

	




	void Awake()
	{
		// Seven slots, indexed by the item type cast to int in SetValue.
		sprites = new Transform[7];
		spritesUpgrade = new Transform[7];
		for( int _ii = 0; _ii < sprites.Length; _ii++ )
		{
			// in all cases, relevant sprite should always have this name prefix
			string _spriteName = "sprite" + _ii;

			// id 3 and 4 are large in size, they should also have this suffix
			if( _ii == 3 || _ii == 4 )
			{
				// For example, index 3 looks up "sprite3_large", while index 5 looks up "sprite5".
				_spriteName += "_large";
			}
			// base.transform is needed because the public transform field hides the inherited
			// property and is not assigned until after this loop.
			sprites[_ii] = base.transform.FindChild( _spriteName );
		}
        transform = GetComponent<Transform>();
	}

	public void SetValue( CollectItemDef _collectItemDef )
	{
		Game.AddGenericCleanup(this, "CollectItem");

		// reset
		for( int _ii = 0; _ii < sprites.Length; _ii++ )
		{
			sprites[_ii].gameObject.SetActive( false );

			if( spritesUpgrade[_ii] != null )
				spritesUpgrade[_ii].gameObject.SetActive( false );
		}

		// Works on a copy, so the value multiplication below leaves the caller's def unchanged.
		collectItemDef = new CollectItemDef( _collectItemDef.itemType, _collectItemDef.value, _collectItemDef.upgradeChance );
		sprites[ (int)collectItemDef.itemType ].gameObject.SetActive( true );
			
		isLaunching = true;
		withinMagnet = false;
		stayOnGround = false;

		// The integer Random.Range excludes 100 and yields 0 to 99, so an upgradeChance of 30
		// passes about 30 times in 100. Item-type drops and types without an upgrade sprite are
		// never upgraded.
		if( UnityEngine.Random.Range( 0, 100 ) < collectItemDef.upgradeChance &&
			collectItemDef.itemType != E.CollectItemTypes.Item &&
			spritesUpgrade[ (int)collectItemDef.itemType ] != null )
		{
			// For example, a value of 10 becomes 50.
			collectItemDef.value *= 5.0f;
			sprites[ (int)collectItemDef.itemType ].gameObject.SetActive( false );
			spritesUpgrade[ (int)collectItemDef.itemType ].gameObject.SetActive( true );
		}

		collectSpeed = 2.0f;
		timer = 0.0f;


		speed = UnityEngine.Random.Range( 10.0f, 15.0f );
		
		// force drops by 2 per second during the launch, so with speed 12 and force 0.5 the item
		// starts rising at 6 units per second and begins falling after 0.25 s.
		force = UnityEngine.Random.Range( 0.25f, 0.95f );
		moveVec = new Vector2( UnityEngine.Random.Range( -0.2f, 0.2f ), UnityEngine.Random.Range( 0.45f, 0.85f ) );
		// The launch lasts 0.35 s, after which the ground routine takes over.
		moveTime = 0.35f;
	}
	
	void Update()
	{
        if (!Game.Clock.isPaused)
        {
            if (stayOnGround)
            {
                DQUtils.StayOnGround_PoolGeneric(transform, this, "CollectItem");
            }

            if (isLaunching)
            {
                timer += Game.Clock.deltaTime;
                force -= (Game.Clock.deltaTime * 2.0f);

                Vector2 _move = new Vector2(moveVec.x * speed, speed * force) * Game.Clock.deltaTime;
                transform.Translate(_move.x, _move.y, 0);

                if (timer > moveTime)
                {
                    isLaunching = false;
                    stayOnGround = true;
                }
            }
            else
            {
                Transform _playerTransform = Game.PlayerM.goPlayer.transform;
                Vector3 _playerPos = _playerTransform.position;
                float _magnetRadius = Game.PlayerM.Controller.magnetRadius;
                float _collectorRadius = Game.PlayerM.Controller.collectorRadius;

                // Once set, withinMagnet stays true even if the player later moves out of range.
                if (!withinMagnet)
                    if (Utils.IsWithinRadiusXY(transform.position, _playerPos, _magnetRadius))
                        withinMagnet = true;

                if (withinMagnet && Game.PlayerM.itemMagnetOn)
                {
                    // collectSpeed starts at 2 and grows by 10 per second, so it reaches 7 after
                    // half a second.
                    collectSpeed += (collectAccel * Game.Clock.deltaTime);

                    Utils.LookAtOnY(transform, _playerTransform);
                    // Moves along local up, which LookAtOnY has just turned toward the player.
                    transform.Translate(Vector3.up * collectSpeed * Game.Clock.deltaTime);

                    if (Utils.IsWithinRadiusXY(transform.position, _playerPos, _collectorRadius))
                    {
                        Game.PlayerM.CollectItem(collectItemDef);
                        Game.GenericDead(this, "CollectItem");
                    }
                }
            }
        }
	}
}
