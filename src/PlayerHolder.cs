/*
 * Spawns the players around one shared rigid body and turns each living player's keys or stick
 * into force on it. Start sizes the roster from the game manager, or four without one, picks a
 * ring radius from that count and places the players evenly around it. Update applies each
 * player's input at that player's position and aims its nozzle, and PlayerDied pulls two opposite
 * survivors closer together.
 */
using UnityEngine;

public class PlayerHolder : MonoBehaviour
{
	public Player Player;

	private Player[] _players;
	private Rigidbody _rigidbody;
	
	private float _distanceToHolder = 1.3f;

	void Start()
	{
		_rigidbody = GetComponent<Rigidbody>();
		// Assumes the manager's player count equals the number of IDs 1 to 4 for which
		// PlayerExists is true; otherwise some slots stay null.
		_players = GM_GameManager.instance != null ? new Player[GM_GameManager.instance.GetNumberOfPlayers()] : new Player[4];
		switch (_players.Length)
		{
			case 1:
				_distanceToHolder = 0;
				break;
			case 2:
				_distanceToHolder = 1.3f;
				break;
			case 3:
				_distanceToHolder = 1.8f;
				break;
			case 4:
				_distanceToHolder = 2.2f;
				break;
			default:
				_distanceToHolder = 2.4f;
				break;
		}

		int playerCount = 0;
		if (GM_GameManager.instance != null) for (var i = 0; i < 4; i++)
			{
				if (GM_GameManager.instance.PlayerExists(i + 1))
				{
					var playerPosition = new Vector3(0, 0f, _distanceToHolder);
					// Integer division spaces the players: with 3 players, slot 1 sits at 120° and
					// slot 2 at 240°.
					playerPosition = Quaternion.Euler(0, 360 / _players.Length * playerCount, 0) * playerPosition;
					// This position is around the world origin; setting the parent afterwards
					// keeps that world position.
					_players[playerCount] = (Player)Instantiate(Player, playerPosition, Quaternion.identity);
					_players[playerCount].playerID = i + 1;
					// Tilts the player 90° about x and turns it 180° past its ring angle.
					_players[playerCount].transform.localRotation = Quaternion.Euler(90, (180 + 360 / _players.Length * playerCount), 0);
					_players[playerCount].transform.parent = transform;
					playerCount++;
				}
			}
		else for (var i = 0; i < _players.Length; i++)
			{
				var playerPosition = new Vector3(0, 0f, _distanceToHolder);
				playerPosition = Quaternion.Euler(0, 360 / _players.Length * playerCount, 0) * playerPosition;
				_players[playerCount] = (Player)Instantiate(Player, playerPosition, Quaternion.identity);
				_players[playerCount].playerID = i + 1;
				_players[playerCount].transform.localRotation = Quaternion.Euler(90, (180 + 360 / _players.Length * playerCount), 0);
				_players[playerCount].transform.parent = transform;
				playerCount++;
			}
	}

	private void reCalcDistance(int count)
	{
		switch (count)
		{
			case 1:
				_distanceToHolder = 0;
				break;
			case 2:
				_distanceToHolder = 1.3f;
				break;
			case 3:
				_distanceToHolder = 1.8f;
				break;
			case 4:
				_distanceToHolder = 2.2f;
				break;
			default:
				_distanceToHolder = 2.4f;
				break;
		}
	}

	void Update()
	{
		for (var i = 0; i < _players.Length; i++)
		{
			if (!_players[i].Dead)
			{
				// Keyboard axes are named by slot index and gamepad axes by player ID; a nonzero
				// key reading wins over the stick.
				float h = Input.GetAxisRaw("KeyHorizontal_P" + (i + 1)) != 0 ? Input.GetAxisRaw("KeyHorizontal_P" + (i + 1)) : Input.GetAxis("Horizontal_P" + _players[i].playerID);
				float v = Input.GetAxisRaw("KeyVertical_P" + (i + 1)) != 0 ? Input.GetAxisRaw("KeyVertical_P" + (i + 1)) : Input.GetAxis("Vertical_P" + _players[i].playerID);

				var vec = new Vector3(h, 0, v);

				// Pushing at the player's position rather than the centre lets off-centre input
				// also spin the holder.
				_rigidbody.AddForceAtPosition(new Vector3(h, 0, v), _players[i].transform.position);

				if (System.Math.Abs(vec.x) + System.Math.Abs(vec.z) > 0)
					_players[i].Duese.transform.forward = Quaternion.RotateTowards(Quaternion.LookRotation(_players[i].Duese.transform.forward), Quaternion.LookRotation(-vec), Time.deltaTime * 800) * Vector3.forward;

				if (h != 0 || v != 0)
				{
					// Full diagonal input gives a strength of about 1.41, since h and v are both
					// 1.
					_players[i].DuesenUpdate(vec.magnitude);
				}
				else
				{
					_players[i].DuesenUpdate(0);
				}
			}
		}
	}

	public void PlayerDied()
	{
		var alive = 0;
		foreach (var t in _players)
		{
			if (!t.Dead) alive++;
		}

		// Acts only with four or more slots when exactly two remain alive and they sit opposite
		// each other; adjacent survivors keep their positions.
		if (alive == 2 && _players.Length > 3)
		{
			if (!_players[0].Dead && !_players[2].Dead)
			{
				reCalcDistance(2);
				// Places survivors at radius 1.3 on opposite sides relative to the holder's
				// forward axis: slots 0 and 2 at 0° and 180°, slots 1 and 3 at 90° and 270°.
				var playerPosition = _distanceToHolder * transform.forward;
				playerPosition = Quaternion.Euler(0, 0, 0) * playerPosition;
				_players[0].transform.position = playerPosition + transform.position;
				playerPosition = _distanceToHolder * transform.forward;
				playerPosition = Quaternion.Euler(0, 180, 0) * playerPosition;
				_players[2].transform.position = playerPosition + transform.position;
			}
			else if (!_players[1].Dead && !_players[3].Dead)
			{
				reCalcDistance(2);
				var playerPosition = _distanceToHolder * transform.forward;
				playerPosition = Quaternion.Euler(0, 90, 0) * playerPosition;
				_players[1].transform.position = playerPosition + transform.position;
				playerPosition = _distanceToHolder * transform.forward;
				playerPosition = Quaternion.Euler(0, 270, 0) * playerPosition;
				_players[3].transform.position = playerPosition + transform.position;
			}
		}
	}

	/// <summary>
	/// Returns the array itself, not a copy, so callers see Dead flags and positions as they
	/// change.
	/// </summary>
	public Player[] GetPlayers()
	{
		return _players;
	}
}
