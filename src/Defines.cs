using UnityEngine;

public class Defines 
{
	//*------------------------------------ Android Link URL

		public const string strUrl = "https://play.google.com/store/apps/details?id=com.GalnoTia.TouchBox";

	//*------------------------------------ 

	//*------------------------------------ TitleCount ( X : _row , Y : _col )
	public static int TilteCount_Row 		= 4;	
	/// <summary>
	/// The grid is Row by Col. At 4 by 6 it holds 24 boxes. These are static and not const, so a
	/// change at runtime reaches every reader.
	/// </summary>
	public static int TilteCount_Col 		= 6;
	//*------------------------------------ 

	//*------------------------------------ Bundle Identifier 

	public static string strBundleIdentifier 	= "com.GalnoTia.MaldivesFighter";

	//*------------------------------------ 

	//*------------------------------------ 
	// The strcut of Event Variable !!
	//*------------------------------------ 
	//*
	//*	Default 	: 	tab touch 1 count
	//*	
	//*	Boomb		: 	after 3 second destory
	// 
	//*	Scale 		: 	foucus target tab recording play
	//*
	//*	
	public enum EventType
	{
		/// <summary>
		/// NON is 0, the value isEventType holds until something assigns it.
		/// </summary>
		NON 		= 0 , 
		DEFAULT 	= 1 , 
		BOOMB 		= 2 , 
		SCALE 		= 3 ,
		CHORD 		= 4	
	}

	/// <summary>
	/// This is static and shared by every reader.
	/// </summary>
	public static EventType isEventType;	
	//*------------------------------------ 

	//*------------------------------------
	//*	
	//*	dual button create 
	//* 	for input
	//*
	public static bool bOnExit 				= false;
	
	//*------------------------------------ 

}
