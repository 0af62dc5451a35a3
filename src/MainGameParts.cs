using UnityEngine;

/// <summary>
/// The level's camera and player parts, for scripts that are not given them in the scene.
/// </summary>
public class MainGameParts : Singleton<MainGameParts>
{
	public Camera _mainCamera;
	public Screenshake _mainCameraScreenshake;
	public GameCameraFollow _gameCameraFollow;
	public Rigidbody2D _playerRigidbody2D;
	public PlayerController _playerController;

	private void Awake()
	{
		#region Null Checks
		Check.Null(_mainCamera);
		Check.Null(_mainCameraScreenshake);
		Check.Null(_gameCameraFollow);
		Check.Null(_playerRigidbody2D);
		Check.Null(_playerController);
		#endregion
	}
}
