/*
 * Runs a menu shop for eight hero cars and three consumable items, and a splash screen that sets
 * up the game before the main menu. ShopController's Awake finds its scene objects by name, builds
 * the car table, then shows the cars tab. carIndex is the shared cursor: PrevItem and NextItem
 * move it, SetCarItem redraws the car panel from it, and ChooseCar buys, selects or launches the
 * car under it. Every coin, item and car change goes through PersistManager first, and then the
 * affected text meshes are rewritten. SplashController sizes the screen, spawns splash art and the
 * enabled ad managers, waits one second, then loads the main menu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Shop screen for cars and items; every public method reads and writes balances through
/// PersistManager and keeps the on-screen numbers matching it.
/// </summary>
public class ShopController : MonoBehaviour
{
	/// <summary>
	/// SHOP shows "Selected" on the current car; BEFORE_PLAY turns that same button into "Play",
	/// which starts gameplay from ChooseCar.
	/// </summary>
	public enum Mode
	{
		SHOP,
		BEFORE_PLAY,
	}
	
	public enum Tab
	{
		CARS,
		ITEMS
	}
	
	/// <summary>
	/// Prices are static fields rather than constants. Each Buy method compares against them and
	/// RefreashItemNums displays them, so both always use the same value.
	/// </summary>
	public static int ROCKET_PRICE = 100;
	public static int SHIELD_PRICE = 200;
	public static int MEDKIT_PRICE = 100;
	/// <summary>
	/// Sizes carItems and carImages; InitCarItems fills indices 0 to 7 by hand, so a different
	/// count needs matching entries there or SetCarImage meets null slots.
	/// </summary>
	public static int CARS_NUM = 8;
	
	private GameObject carsTab;
	private GameObject itemsTab;
	private GameObject cars;
	private GameObject items;
	
	private GameObject arrowLeft;
	private GameObject arrowRight;
	
	private tk2dTextMesh globalCoinsNum;
	
	private GameObject carPrice;
	private tk2dTextMesh carPriceValue;
	private tk2dBaseSprite carChooseButton;
	private tk2dTextMesh carChooseText;
	private GameObject freeCoinButton1;
	private GameObject freeCoinButton2;
	
	private tk2dTextMesh rocketsNum;
	private tk2dTextMesh shieldsNum;
	private tk2dTextMesh medkitsNum;
	
	private tk2dTextMesh rocketsPrice;
	private tk2dTextMesh shieldsPrice;
	private tk2dTextMesh medkitsPrice;
	
	/// <summary>
	/// Array order is browse order; carImages[i] is the scene image for carItems[i], found under
	/// the shop background by the car's ItemName.
	/// </summary>
	private HeroCarInfo[] carItems = new HeroCarInfo[CARS_NUM];
	private GameObject[] carImages = new GameObject[CARS_NUM];
	
	/// <summary>
	/// One image per stat level: index i is shown for a value of i + 1.
	/// </summary>
	private GameObject[] ammoImages = new GameObject[3];
	private GameObject[] accelerationImages = new GameObject[3];
	private GameObject[] decelerationImages = new GameObject[3];
	
	/// <summary>
	/// Cursor into carItems; nothing in this class clamps it.
	/// </summary>
	private int carIndex;
	
	/// <summary>
	/// Tint of the choose button when the shown car is the selected one; buyColor is used for every
	/// other car, owned or not.
	/// </summary>
	public Color playSelectedColor = new Color( 0,0.47058824f,0,1 );
	public Color buyColor = new Color( 0.78431374f,0,0,1 );
	
	private Mode mode_;
	private Tab activeTab_;
	
	private MainMenuController menuController;
	
	private FreeCoinsController freeCoinsController;
	
	public GameObject loadingTextPrefab;
	
	public Mode ShopMode
	{
		get { return mode_; }
		set { mode_ = value; }
	}
	
	public Tab ActiveTab
	{
		get { return activeTab_; }
		set { activeTab_ = value; }
	}
	
	/// <summary>
	/// GameObject.Find only returns active objects, so all name lookups, including those inside
	/// InitCarItems, run before SetTabActive hides the items side. InitCarItems must precede
	/// SetCarItem, which reads carItems[carIndex] and the stat images it fills.
	/// </summary>
	private void Awake ()
	{
		// Init variables
		menuController = GameObject.Find( Params.MAIN_CAMERA_NAME ).GetComponent<MainMenuController>();
		freeCoinsController = GameObject.Find( Params.FREE_COINS_NAME ).GetComponent<FreeCoinsController>();
		
		carsTab = Utils.FindChild( gameObject,Params.CARS_TAB_NAME );
		itemsTab = Utils.FindChild( gameObject,Params.ITEMS_TAB_NAME );
		
		cars = Utils.FindChild( gameObject,Params.CARS_FRAME_NAME );
		items = Utils.FindChild( gameObject,Params.ITEMS_FRAME_NAME );
		
		carPrice = GameObject.Find( Params.CAR_PRICE_NAME );
		carPriceValue = Utils.FindChild( carPrice,Params.CAR_PRICE_VALUE_NAME ).GetComponent<tk2dTextMesh>();
		
		arrowLeft = GameObject.Find( Params.ARROW_LEFT_NAME );
		arrowRight = GameObject.Find( Params.ARROW_RIGTH_NAME );
		carChooseButton = GameObject.Find( Params.CAR_CHOOSE_BUTTON_NAME ).GetComponent<tk2dBaseSprite>();
		carChooseText = GameObject.Find( Params.CAR_CHOOSE_TEXT_NAME ).GetComponent<tk2dTextMesh>();
		
		globalCoinsNum = GameObject.Find( Params.GLOBAL_COINS_NUM_NAME ).GetComponent<tk2dTextMesh>();
		
		freeCoinButton1 = GameObject.Find( Params.FREE_COINS_BUTTON1_NAME );
		freeCoinButton2 = GameObject.Find( Params.FREE_COINS_BUTTON2_NAME );
		
		rocketsNum = Utils.FindChild( items,Params.ROCKETS_NUM_NAME ).GetComponent<tk2dTextMesh>();
		shieldsNum = Utils.FindChild( items,Params.SHIELDS_NUM_NAME ).GetComponent<tk2dTextMesh>();
		medkitsNum = Utils.FindChild( items,Params.MEDKITS_NUM_NAME ).GetComponent<tk2dTextMesh>();
		
		rocketsPrice = Utils.FindChild( items,Params.ROCKETS_PRICE_VALUE_NAME ).GetComponent<tk2dTextMesh>();
		shieldsPrice = Utils.FindChild( items,Params.SHIELDS_PRICE_VALUE_NAME ).GetComponent<tk2dTextMesh>();
		medkitsPrice = Utils.FindChild( items,Params.MEDKITS_PRICE_VALUE_NAME ).GetComponent<tk2dTextMesh>();
		
		// init like & rate buttons
		freeCoinsController.RefreshButtons();
		RefreashFreeCoinButtons();
		
		// Setup global cashscore
		RefreshCoinsNum();
		
		// Setup items
		RefreashItemNums();
		
		// Setup cars
		carIndex = 0;
		InitCarItems();
		
		// Set Tab active
		SetTabActive( Tab.CARS );
		SetCarItem();
	}
	
	/// <summary>
	/// Moves the cursor to the first car marked Selected and stops; if none is marked, carIndex
	/// keeps its value. It does not redraw, so SetCarItem must follow for the panel to change.
	/// </summary>
	public void SetBeforePlay()
	{
		for( int i = 0; i < carItems.Length; i++ )
		{
			HeroCarInfo carInfo = carItems[i];
			if( carInfo.Selected )
			{
				carIndex = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// Each tab pairs a header and a content frame, switched together recursively so no child stays
	/// visible under the hidden tab.
	/// </summary>
	public void SetTabActive( Tab tab )
	{
		if( tab == Tab.CARS )
		{
			carsTab.SetActiveRecursively(true);
			cars.SetActiveRecursively(true);
			
			itemsTab.SetActiveRecursively(false);
			items.SetActiveRecursively(false);
		} else
		if ( tab == Tab.ITEMS )
		{
			carsTab.SetActiveRecursively(false);
			cars.SetActiveRecursively(false);
			
			itemsTab.SetActiveRecursively(true);
			items.SetActiveRecursively(true);
		}
		ActiveTab = tab;
	}
	
	/// <summary>
	/// SetCarItem runs after the frame is re-enabled so price, arrows, car image, stats and button
	/// match carIndex again.
	/// </summary>
	public void SetCarsTab()
	{
		SetTabActive( Tab.CARS );
		SetCarItem();
		RefreashFreeCoinButtons();
	}
	
	public void SetItemsTab()
	{
		SetTabActive( Tab.ITEMS );
		RefreashFreeCoinButtons();
	}
	
	private void RefreshCoinsNum()
	{
		// String concatenation turns the int into text; Commit rebuilds the tk2d mesh, and every
		// text change in this class is followed by one.
		globalCoinsNum.text = "" + PersistManager.GetGlobalCoins();
		globalCoinsNum.Commit();
	}
	
	/// <summary>
	/// With free coins switched off, both buttons are hidden on every call. Otherwise they are
	/// hidden only once both the like and the rate reward were taken. This method never shows them
	/// again.
	/// </summary>
	public void RefreashFreeCoinButtons()
	{
		if( !Params.GIVE_FREE_COINS )
		{
			freeCoinButton1.SetActiveRecursively( false );
			freeCoinButton2.SetActiveRecursively( false );
			
			return;
		}
		
		if( PersistManager.IsLikeGiven() && PersistManager.IsRateGiven() )
		{
			if ( freeCoinButton1 != null )
			{
				freeCoinButton1.SetActiveRecursively( false );
			}
			if ( freeCoinButton2 != null )
			{
				freeCoinButton2.SetActiveRecursively( false );
			}
		}
	}
	
	public void RefreashItemNums()
	{
		rocketsNum.text = "" + PersistManager.GetRockets();
		rocketsNum.Commit();
		shieldsNum.text = "" + PersistManager.GetShields();
		shieldsNum.Commit();
		medkitsNum.text = "" + PersistManager.GetMedkits();
		medkitsNum.Commit();
		
		rocketsPrice.text = "" + ROCKET_PRICE;
		rocketsPrice.Commit();
		shieldsPrice.text = "" + SHIELD_PRICE;
		shieldsPrice.Commit();
		medkitsPrice.text = "" + MEDKIT_PRICE;
		medkitsPrice.Commit();
	}
	
	/// <summary>
	/// Example: 150 coins passes the check against 100, leaving 50 coins and adding 10 rockets.
	/// With 99 coins only the no-coins dialog opens and nothing is saved.
	/// </summary>
	public void BuyRocket()
	{
		int coins = PersistManager.GetGlobalCoins();
		if ( coins >= ROCKET_PRICE )
		{
			PersistManager.AddGlobalCoins( -ROCKET_PRICE );
			PersistManager.AddRockets(10);
			RefreashItemNums();
			RefreshCoinsNum();
			
			// play buy sound
			MusicManager.GetInstance().PlaySound( "buy",1 );
		}else
		{
			menuController.GoToNoCoinsDialog();
		}
	}
	
	/// <summary>
	/// Same flow as BuyRocket, but with SHIELD_PRICE and one shield per purchase.
	/// </summary>
	public void BuyShield()
	{
		int coins = PersistManager.GetGlobalCoins();
		if ( coins >= SHIELD_PRICE )
		{
			PersistManager.AddGlobalCoins( -SHIELD_PRICE );
			PersistManager.AddShields(1);
			RefreashItemNums();
			RefreshCoinsNum();
			
			// play buy sound
			MusicManager.GetInstance().PlaySound( "buy",1 );
		}else
		{
			menuController.GoToNoCoinsDialog();
		}
	}
	
	/// <summary>
	/// Same flow as BuyRocket, but with MEDKIT_PRICE and one medkit per purchase.
	/// </summary>
	public void BuyMedkit()
	{
		int coins = PersistManager.GetGlobalCoins();
		if ( coins >= MEDKIT_PRICE )
		{
			PersistManager.AddGlobalCoins( -MEDKIT_PRICE );
			PersistManager.AddMedkits(1);
			RefreashItemNums();
			RefreshCoinsNum();
			
			// play buy sound
			MusicManager.GetInstance().PlaySound( "buy",1 );
		}else
		{
			menuController.GoToNoCoinsDialog();
		}
	}
	
	/// <summary>
	/// Redraws the whole car panel from carItems[carIndex]. An owned car passes -1 so its price is
	/// hidden. The arrows are only switched on when currently off, and they are switched off on the
	/// car flagged First or Last.
	/// </summary>
	public void SetCarItem()
	{ 
		HeroCarInfo carInfo = carItems[carIndex];
		
		if( carInfo.Equipped )
		{ 
			SetCarPrice( -1 );
		}else
		{
			SetCarPrice( carInfo.Price );
		}
		
		if( carInfo.First )
		{ 
			arrowLeft.active = false;
		}else
		if( !arrowLeft.active )
		{ 
			arrowLeft.active = true;
		}
		if( carInfo.Last )
		{ 
			arrowRight.active = false;
		}else
		if( !arrowRight.active )
		{ 
			arrowRight.active = true;
		}
		
		SetCarImage( carInfo.ItemName );
		SetCarAmmo( carInfo.Ammo );
		SetCarAcceleration( carInfo.Acceleration );
		SetCarDeceleration( carInfo.Deceleration );
		SetCarChoooseButton( carInfo.Equipped,carInfo.Selected );
		RefreashFreeCoinButtons();
	}
	
	/// <summary>
	/// Any negative price hides the whole price object; zero or more shows it with that number.
	/// </summary>
	private void SetCarPrice( int price )
	{
		if( price < 0 )
		{
			carPrice.SetActiveRecursively( false );
		}else
		{
			carPrice.SetActiveRecursively( true );
			carPriceValue.text = "" + price;
			carPriceValue.Commit();
		}
	}
	
	/// <summary>
	/// Matching is by GameObject name, so scene image names must equal the cars' ItemName strings;
	/// exactly the matching image stays active.
	/// </summary>
	private void SetCarImage( string name )
	{ 
		foreach( GameObject cImage in carImages )
		{
			cImage.SetActiveRecursively( cImage.name == name );
		}
	}
	
	/// <summary>
	/// Shows only the image for the value: ammo 2 activates ammoImages[1] alone, and values outside
	/// 1 to 3 leave all three hidden.
	/// </summary>
	private void SetCarAmmo( int ammoValue )
	{ 
		for( int i = 0;i < 3;i++ )
		{
			ammoImages[i].active = (ammoValue - 1 == i);
		}
	}
	
	private void SetCarAcceleration( int accelValue )
	{ 
		for( int i = 0;i < 3;i++ )
		{
			accelerationImages[i].active = (accelValue - 1 == i);
		}
	}
	
	private void SetCarDeceleration( int decelValue )
	{ 
		for( int i = 0;i < 3;i++ )
		{
			decelerationImages[i].active = (decelValue - 1 == i);
		}
	}
	
	/// <summary>
	/// Not owned gives "Buy". Owned and selected gives "Selected" in SHOP mode or "Play" in
	/// BEFORE_PLAY. Owned but not selected gives "Select". The color depends on selected alone.
	/// </summary>
	private void SetCarChoooseButton( bool equipped,bool selected )
	{ 
		String text = String.Empty;
		if( !equipped )
		{ 
			text = "Buy"; 
		}else
		if( selected )
		{ 
			if( ShopMode == Mode.SHOP )
			{ 
				text = "Selected"; 
			}else
			if( ShopMode == Mode.BEFORE_PLAY )
			{ 
				text = "Play";
			}
		}else
		{
			text = "Select"; 
		}
		
		if( selected )
		{ 
			carChooseButton.color = playSelectedColor;
		}else
		{ 
			carChooseButton.color = buyColor;
		}
				
		carChooseText.text = text;
		carChooseText.Commit();
	}
	
	/// <summary>
	/// No range check here; SetCarItem indexes carItems[carIndex], so the index must stay within 0
	/// to 7. SetCarItem hides the left arrow on the car marked First.
	/// </summary>
	public void PrevItem()
	{
		carIndex--;
		SetCarItem();
	}
	
	/// <summary>
	/// Same precondition as PrevItem; the right arrow is hidden on the car marked Last.
	/// </summary>
	public void NextItem()
	{ 
		carIndex++;
		SetCarItem();
	}
	
	/// <summary>
	/// Three outcomes: select an owned car, launch play with the already selected car in
	/// BEFORE_PLAY mode, or try to buy an unowned car. Selecting clears Selected on every entry
	/// before setting this one, so exactly one car is marked in memory and its name is persisted.
	/// </summary>
	public void ChooseCar()
	{
		HeroCarInfo carInfo = carItems[carIndex];
		
		if( carInfo.Equipped )
		{
			if( !carInfo.Selected )
			{ 
				foreach( HeroCarInfo item in carItems )
				{
					item.Selected = false;
				}
		
				carInfo.Selected = true;
				PersistManager.SelectCar( carInfo.ItemName ); 
				SetCarChoooseButton( true,true );
			}else
			{ 
				UnityEngine.Debug.Log( "Car already selected - nothing to do" );
				if( ShopMode == Mode.BEFORE_PLAY )
				{ 
					// The shop is hidden before the loading text appears and the scene load
					// begins.
					gameObject.SetActiveRecursively( false );
				
					// below the code is like MenuController.StartGame, but with PlayerPrefs selected hero
					
					GameObject loadingText = Instantiate( loadingTextPrefab ) as GameObject;
					
					// The loading text is parented to the main camera and then placed and scaled
					// with the same helpers the splash screen uses.
					loadingText.transform.parent  = GameObject.Find( Params.MAIN_CAMERA_NAME ).transform;
					loadingText.transform.localPosition = PortingHelper.GetPosForLoadingText( SpawnParams.Z_FD_MENU_VALUE );
					PortingHelper.ScaleNormal( loadingText.transform );
					
					MainMenuController.SCREEN = MainMenuController.MenuScreen.MAIN_MENU;
					// The chosen index and car entry are handed over through static fields on
					// GameManager before the gameplay scene is loaded.
					GameManager.HERO_INDEX = carIndex;
					GameManager.HERO_CAR_ITEM = carItems[carIndex];
					MusicManager.GetInstance().StopMusic();
									
					LevelLoader.LoadLevel( "gameplay" );
				}
			}
		}else
		if( !carInfo.Equipped )
		{ 
			// try to buy it
			int coins = PersistManager.GetGlobalCoins();
			// Example: 1200 coins against Hero 02's 1000 leaves 200. The car becomes owned but not
			// selected, so the button reads "Select" in buyColor.
			if( coins >= carInfo.Price )
			{
				PersistManager.AddGlobalCoins( -carInfo.Price );
				PersistManager.BuyCar( carInfo.ItemName );
				carInfo.Equipped = true;
				
				RefreshCoinsNum();
				SetCarPrice( -1 );
				SetCarChoooseButton( true,false );
				
				// buy item sound
				MusicManager.GetInstance().PlaySound( "buy",1 );
			}else
			{ 
				menuController.GoToNoCoinsDialog();
			}
		}
		
	}
	
	/// <summary>
	/// The persisted flag makes the award one-time. Coins and flag are saved before both button
	/// sets refresh, so the refresh sees the new state; the like action is triggered last.
	/// </summary>
	public void GetCoinsForLike()
	{
		if( PersistManager.IsLikeGiven() )
		{
			return;
		}
		
		PersistManager.AddGlobalCoins( Params.LIKEUS_COIN_AWARD );
		PersistManager.GiveLike();
		RefreshCoinsNum();
		RefreashFreeCoinButtons();
		freeCoinsController.RefreshButtons();
		
		FacebookController.LikeUsStatic();
	}
	
	/// <summary>
	/// Same one-time pattern as GetCoinsForLike, with a fixed award of 300 coins and the rate
	/// action triggered last.
	/// </summary>
	public void GetCoinsForRate()
	{
		if( PersistManager.IsRateGiven() )
		{
			return;
		}
		
		PersistManager.AddGlobalCoins( 300 );
		PersistManager.GiveRate();
		RefreshCoinsNum();
		RefreashFreeCoinButtons();
		freeCoinsController.RefreshButtons();
		
		RateController.RateUsStatic();
	}
	
    /// <summary>
    /// Builds the eight car entries in browse order, with price and stats rising with rank. Car 0
    /// is always owned, has no Price set, and is flagged First. The others read ownership and
    /// selection from PersistManager, and car 7 is flagged Last.
    /// </summary>
    private void InitCarItems()
	{ 
		GameObject shopBackground = GameObject.Find( Params.SHOP_BACKGROUND_NAME );
		
		// Hero
		HeroCarInfo itemHero0 = new HeroCarInfo();
		itemHero0.Equipped = true;
		itemHero0.First = true;
		itemHero0.Regular = true;
		itemHero0.Equipped = true;
		itemHero0.ItemName = "hero_car_0";
		itemHero0.Name = "Hero 00";
		itemHero0.Ammo = 1;
		itemHero0.Acceleration = 1;
		itemHero0.Deceleration = 1;
		itemHero0.Selected = PersistManager.IsCarSelected( itemHero0.ItemName );
		itemHero0.Rank = 0;
		itemHero0.SetupCar();
		carItems[0] = itemHero0;
		carImages[0] = Utils.FindChild( shopBackground,itemHero0.ItemName );
		
		
		HeroCarInfo itemHero1 = new HeroCarInfo();
		itemHero1.ItemName = "hero_car_1";
		itemHero1.Price = 500;
		itemHero1.Name = "Hero 01";
		itemHero1.Ammo = 1;
		itemHero1.Acceleration = 2;
		itemHero1.Deceleration = 1;
		itemHero1.Equipped = PersistManager.IsCarBought( itemHero1.ItemName );
		itemHero1.Selected = PersistManager.IsCarSelected( itemHero1.ItemName );
		itemHero1.Rank = 1;
		itemHero1.SetupCar();
		carItems[1] = itemHero1;
		carImages[1] = Utils.FindChild( shopBackground,itemHero1.ItemName );
		
		HeroCarInfo itemHero2 = new HeroCarInfo();
		itemHero2.ItemName = "hero_car_2";
		itemHero2.Price = 1000;
		itemHero2.Name = "Hero 02";
		itemHero2.Ammo = 1;
		itemHero2.Acceleration = 2;
		itemHero2.Deceleration = 2;
		itemHero2.Equipped = PersistManager.IsCarBought( itemHero2.ItemName );
		itemHero2.Selected = PersistManager.IsCarSelected( itemHero2.ItemName );
		itemHero2.Rank = 2;
		itemHero2.SetupCar();
		carItems[2] = itemHero2;
		carImages[2] = Utils.FindChild( shopBackground,itemHero2.ItemName );
		
		HeroCarInfo itemHero3 = new HeroCarInfo();
		itemHero3.ItemName = "hero_car_3";
		itemHero3.Price = 1500;
		itemHero3.Name = "Hero 03";
		itemHero3.Ammo = 2;
		itemHero3.Acceleration = 2;
		itemHero3.Deceleration = 2;
		itemHero3.Equipped = PersistManager.IsCarBought( itemHero3.ItemName );
		itemHero3.Selected = PersistManager.IsCarSelected( itemHero3.ItemName );
		itemHero3.Rank = 3;
		itemHero3.SetupCar();
		carItems[3] = itemHero3;
		carImages[3] = Utils.FindChild( shopBackground,itemHero3.ItemName );
		
		HeroCarInfo itemHero4 = new HeroCarInfo();
		itemHero4.ItemName = "hero_car_4";
		itemHero4.Price = 2000;
		itemHero4.Name = "Hero 04";
		itemHero4.Ammo = 2;
		itemHero4.Acceleration = 3;
		itemHero4.Deceleration = 2;
		itemHero4.Equipped = PersistManager.IsCarBought( itemHero4.ItemName );
		itemHero4.Selected = PersistManager.IsCarSelected( itemHero4.ItemName );
		itemHero4.Rank = 4;
		itemHero4.SetupCar();
		carItems[4] = itemHero4;
		carImages[4] = Utils.FindChild( shopBackground,itemHero4.ItemName );
		
		HeroCarInfo itemHero5 = new HeroCarInfo();
		itemHero5.ItemName = "hero_car_5";
		itemHero5.Price = 2500;
		itemHero5.Name = "Hero 05";
		itemHero5.Ammo = 2;
		itemHero5.Acceleration = 3;
		itemHero5.Deceleration = 3;
		itemHero5.Equipped = PersistManager.IsCarBought( itemHero5.ItemName );
		itemHero5.Selected = PersistManager.IsCarSelected( itemHero5.ItemName );
		itemHero5.Rank = 5;
		itemHero5.SetupCar();
		carItems[5] = itemHero5;
		carImages[5] = Utils.FindChild( shopBackground,itemHero5.ItemName );
		
		HeroCarInfo itemHero6 = new HeroCarInfo();
		itemHero6.ItemName = "hero_car_6";
		itemHero6.Price = 3000;
		itemHero6.Name = "Hero 06";
		itemHero6.Ammo = 3;
		itemHero6.Acceleration = 3;
		itemHero6.Deceleration = 2;
		itemHero6.Equipped = PersistManager.IsCarBought( itemHero6.ItemName );
		itemHero6.Selected = PersistManager.IsCarSelected( itemHero6.ItemName );
		itemHero6.Rank = 6;
		itemHero6.SetupCar();
		carItems[6] = itemHero6;
		carImages[6] = Utils.FindChild( shopBackground,itemHero6.ItemName );
		
		HeroCarInfo itemHero7 = new HeroCarInfo();
		itemHero7.ItemName = "hero_car_7";
		itemHero7.Last = true;
		itemHero7.Price = 3500;
		itemHero7.Name = "Hero 07";
		itemHero7.Ammo = 3;
		itemHero7.Acceleration = 3;
		itemHero7.Deceleration = 3;
		itemHero7.Equipped = PersistManager.IsCarBought( itemHero7.ItemName );
		itemHero7.Selected = PersistManager.IsCarSelected( itemHero7.ItemName );
		itemHero7.Rank = 7;
		itemHero7.SetupCar();
		carItems[7] = itemHero7;
		carImages[7] = Utils.FindChild( shopBackground,itemHero7.ItemName );
		
		// Stops at the first selected car. If none is found, as on a new save, car 0 is marked and
		// persisted as selected so ChooseCar and SetBeforePlay always have a selection.
		bool haveSelected = false;
		foreach( HeroCarInfo carInfo in carItems )
		{
			haveSelected = carInfo.Selected;
			if( haveSelected )
			{ 
				break;
			}
		}
		
		if( !haveSelected )
		{
			carItems[0].Selected = true;
			PersistManager.SelectCar( carItems[0].ItemName ); 
		}
		
		// The stat image names end in the level they show, matching the i + 1 rule in the SetCar
		// stat methods.
		GameObject stats = GameObject.Find( Params.SKILLS_NAME );
		ammoImages[0] = Utils.FindChild( stats,"ammo_skill_value_1" );
		ammoImages[1] = Utils.FindChild( stats,"ammo_skill_value_2" );
		ammoImages[2] = Utils.FindChild( stats,"ammo_skill_value_3" );
		
		accelerationImages[0] = Utils.FindChild( stats,"acceleration_skill_value_1" );
		accelerationImages[1] = Utils.FindChild( stats,"acceleration_skill_value_2" );
		accelerationImages[2] = Utils.FindChild( stats,"acceleration_skill_value_3" );
		
		decelerationImages[0] = Utils.FindChild( stats,"deceleration_skill_value_1" );
		decelerationImages[1] = Utils.FindChild( stats,"deceleration_skill_value_2" );
		decelerationImages[2] = Utils.FindChild( stats,"deceleration_skill_value_3" );
	}
	
	/// <summary>
	/// Empty; the shop reacts only to calls from its buttons.
	/// </summary>
	private void Update ()
	{
	}
}
public enum HeroState
{
    HERO_STOPPED,
    HERO_ACCEL_TO_MIN,
    HERO_RACING_MIN,
    HERO_ACCEL_TO_MAX,
    HERO_RACING_MAX,
    HERO_BRAKE_TO_NORMAL,
    HERO_CRASHED
};

/// <summary>
/// Splash screen that prepares screen size, resolution and ad managers, then hands over to the main
/// menu scene.
/// </summary>
public class SplashController : MonoBehaviour
{
	public GameObject backgroundPrefab;
	public GameObject loadingTextPrefab;
	public GameObject gameLogoPrefab;
	
	public GameObject backgroundHDPrefab;
	public GameObject loadingTextHDPrefab;
	public GameObject gameLogoHDPrefab;
	
	private GameObject background;
	private GameObject gameLogo;
	private GameObject loadingText;
	private Transform cameraTransform;
	
	public GameObject bannerManagerPrefab;
	public GameObject interstitialManagerPrefab;
	
	private float loadingDelay = 1f;
	
	/// <summary>
	/// InitGame runs first because it calls PortingHelper.SetRes; the TABLET, RES and position
	/// reads below come after it.
	/// </summary>
	private void Awake()
	{
		// init here
		InitGame();
		
		cameraTransform = GameObject.Find( Params.MAIN_CAMERA_NAME ).transform;
		
		// Tablets get the HD prefab set, everything else the standard one. Both use the same
		// positions.
		if( PortingHelper.TABLET )
		{
			background = Instantiate( backgroundHDPrefab,PortingHelper.GetCenterPos( SpawnParams.Z_BG_MENU_VALUE ),Quaternion.identity ) as GameObject;
			gameLogo = Instantiate( gameLogoHDPrefab,PortingHelper.GetPosForSplashLogo( SpawnParams.Z_FD_MENU_VALUE ),Quaternion.identity ) as GameObject;
			loadingText = Instantiate( loadingTextHDPrefab,PortingHelper.GetPosForLoadingText( SpawnParams.Z_FD_MENU_VALUE ),Quaternion.identity ) as GameObject;
		} else
		{
			background = Instantiate( backgroundPrefab,PortingHelper.GetCenterPos( SpawnParams.Z_BG_MENU_VALUE ),Quaternion.identity ) as GameObject;
			gameLogo = Instantiate( gameLogoPrefab,PortingHelper.GetPosForSplashLogo( SpawnParams.Z_FD_MENU_VALUE ),Quaternion.identity ) as GameObject;
			loadingText = Instantiate( loadingTextPrefab,PortingHelper.GetPosForLoadingText( SpawnParams.Z_FD_MENU_VALUE ),Quaternion.identity ) as GameObject;
		}
		
		// All three objects are parented to the camera before its one rescale, so they scale with
		// it.
		background.transform.parent = cameraTransform;
		gameLogo.transform.parent = cameraTransform;
		loadingText.transform.parent = cameraTransform;
		
		PortingHelper.RescaleTransform( cameraTransform );
		
		// SET IPAD (BIG 1280x720) BACKGROUND TO 1.12x
		if( PortingHelper.RES == Res.RES_AND_1280x720 )
		{
			background.transform.localScale = new Vector3(1.12f,1.12f,1.12f);
		}
		
		if( PortingHelper.RES == Res.RES_AND_1920x1080 )
		{
			background.transform.localScale = new Vector3(1.12f,1.12f,1.12f);
		}
	}
	
	private void Start()
	{
		StartCoroutine( LoadingDelay() );
	}
	
	/// <summary>
	/// Waits loadingDelay seconds of scaled game time so the splash stays on screen, then loads the
	/// main menu scene.
	/// </summary>
	private IEnumerator LoadingDelay()
	{
		yield return new WaitForSeconds( loadingDelay );
		LevelLoader.LoadLevel( "main_menu" );
	}
	
	/// <summary>
	/// GScreen starts as the tk2d camera's forced resolution. It is replaced by the device's real
	/// screen size when RES_ON_MOBILE is set, and only then is SetRes called.
	/// </summary>
	private void InitGame()
	{
		Vector2 forceRes = GameObject.Find( Params.MAIN_CAMERA_NAME ).GetComponent<tk2dCamera>().forceResolution;
		GScreen.width = forceRes.x;
		GScreen.height = forceRes.y;
		if( Params.RES_ON_MOBILE )
		{
			GScreen.width = Screen.width;
			GScreen.height = Screen.height;
		}		
		
		PortingHelper.SetRes();
		// Init sound&music settings
		PersistManager.GetMusic();
		PersistManager.GetSound();
		
		UnityEngine.Debug.Log( "Params.TOUCHABLE -> " + Params.TOUCHABLE );
		
		// Banner and interstitial managers are spawned only when their flags are set.
		if( Params.BANNER_ENABLED )
		{ 
			Instantiate(bannerManagerPrefab);
		}
		
		if( Params.INTERSTITIAL_ENABLED )
		{ 
			Instantiate(interstitialManagerPrefab);
		}
		
		// With free coins switched off, the static starting cash is changed here before any menu
		// reads it.
		if( !Params.GIVE_FREE_COINS )
		{ 
			Params.INITIAL_GLOBAL_CASH = 450;
		}
	}
}
public interface ITouchListener
{
	void TouchedStarted( TouchController.TouchObject touch );
	void TouchedEnded( TouchController.TouchObject touch );
	void BackPressed();
}
public  enum  Orient { PORTRAIT , LANDSCAPE }
public  enum  Res {
	RES_IOS_IPHONE_3=0,
	RES_IOS_IPHONE_4,
	RES_IOS_IPHONE_5,
	RES_IOS_IPAD_1,
	RES_IOS_IPAD_3,
	RES_AND_1920x1080,
	RES_AND_1280x800,
	RES_AND_1280x720,
	RES_AND_1024x600,
	RES_AND_960x540,
	RES_AND_SD,
	RES_AND_SD_480x320,							// bad gui! only RESIZE_MODE_RESIZE_TO_SCREEN if used!
	RES_AND_HD_UNKNOWN,
	RES_AND_SD_UNKNOWN
 };





namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild
    {
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        void ForceBuild();
    }
}
