/*
 * Shows the medal sprite for a MedalTypeEnum value. None clears the image, and Bronze, Silver and
 * Gold use _sprites[0], [1] and [2].
 */
using UnityEngine;
using UnityEngine.UI;

public class Medal : MonoBehaviour
{
	public enum MedalTypeEnum
	{
		None, 
		Bronze, 
		Silver, 
		Gold
	}
	
	[SerializeField]
	private Image			_medalImage;
	[SerializeField]
	private Sprite[] 		_sprites;
	
	private MedalTypeEnum	_medalType;
	public MedalTypeEnum MedalType 
	{
		set 
		{
			if(value > 0)
			{
				// The enum value minus one is the index, because None has no sprite; Gold (3) uses
				// _sprites[2].
				_medalImage.sprite = _sprites[(int)value - 1];
			}
			else
			{
				_medalImage.sprite = null;
			}
			
			_medalType = value;
		}
		
		get
		{
			return _medalType;
		}
	}
	
	void Awake()
	{
		Check.Null(_medalImage);
		Check.Array(_sprites, 3, false);
	}
}
