/*
 * Holds the starting settings for four box kinds: each class fills in its own sprite name, a false
 * life flag and one counter, and BoxTypeInfo builds one of each so a caller gets a full default
 * set from a single constructor.
 */
using UnityEngine; 

public class BoxType_Default
{
	public string sprBoxImage;
	public bool bLife;
	public int nTouchCount;
	
	public BoxType_Default()
	{
		//*------------------------------------//

		sprBoxImage  	= "InGame_DefBox_1";
		bLife		 	= false;

		nTouchCount     = 1;

		//*------------------------------------//
	}
}

public class BoxType_Boomb
{
	public string sprBoxImage;
	public bool bLife;
	public int	nBoombTime;

	public BoxType_Boomb()
	{
		this.sprBoxImage = "InGame_BoombBox_1";
		this.bLife 	  = false;

		// This is the only kind with a timer, and it starts at 3.
		nBoombTime		  = 3;
	}
}

public class BoxType_Scale
{
	public string sprBoxImage;
	public bool bLife;

	public int nComendNumber;

	public BoxType_Scale()
	{
		this.sprBoxImage = "InGame_ScaleBox_1";
		this.bLife		 = false;

		nComendNumber	 = 1;
	}
}

public class BoxType_Chord
{
	public string sprBoxImage;
	public bool bLife;

	public int nComendNumber;

	public BoxType_Chord()
	{
		this.sprBoxImage = "InGame_Chord_Box_1";
		this.bLife		 = false;

		nComendNumber	 = 1;
	}
}

public class BoxTypeInfo {
	
	public BoxType_Default		box_default;
	public BoxType_Boomb		box_boomb;
	public BoxType_Scale		box_scale;
	public BoxType_Chord		box_chord;

	/// <summary>
	/// Each new BoxTypeInfo gets its own fresh objects, so changing one set's fields leaves other
	/// sets untouched.
	/// </summary>
	public BoxTypeInfo()
	{
		box_default	 =  new BoxType_Default();
		box_boomb	 =  new BoxType_Boomb();
		box_scale	 =  new BoxType_Scale();
		box_chord	 =  new BoxType_Chord();
	} 
}
