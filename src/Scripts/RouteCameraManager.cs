/*
 * Scrolls the road background and swaps between five themed routes. Awake registers each route's
 * object and six sprite parts under keys 0 to 4, then activates one at random. SetNextRoute puts
 * the next route in the cycle behind the current one, and DoRouteMorphing, run on fixed steps,
 * fades the current route out before swapping the two. Update moves the whole object down by hero
 * speed times the difficulty multiplier and wraps it by one background length.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteCameraManager : MonoBehaviour {
	
	// lenght of single background
	public static float OFFSET_LENGTH 		= 1258;
	
	public enum Route {
		BEACH 	= 0,
		CITY	= 1,
		DESERT 	= 2,
		FOREST 	= 3,
		MOUNTAIN= 4
	}
	
	/// <summary>
	/// A struct, so assigning one copies the fields, but the copies still share the same GameObject
	/// and sprite array.
	/// </summary>
	public struct RouteItem {
		public int 				indexId;		
		public GameObject 		go;
		public tk2dSprite[] 	parts;
	}
	
	private Dictionary<int, RouteItem> routes = new Dictionary<int, RouteItem>();
	
	private GameManager 		gameManager;
	private Vector3 			startPosition;
	private RouteItem			activeRouteItem;
	private RouteItem			nextRouteItem;
	private bool 				startMorphing 	= false;
	/// <summary>
	/// Counts down from 255 by 5 on each fixed step while a fade runs; dividing by 255 gives the
	/// sprite alpha.
	/// </summary>
	private float 				alpha 	= 255;
	/// <summary>
	/// Set as soon as a route switch starts, before the fade finishes.
	/// </summary>
	public static Route 		ACTIVE_ROUTE; // current route
	
	void Awake () {
		
		if(PortingHelper.TABLET) {
			OFFSET_LENGTH = 2090;
		} else {
			OFFSET_LENGTH = 1258;
		}
		
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		
		// Its z value is reapplied on every wrap in Update.
		startPosition = transform.localPosition;
		
		// <beach>
		GameObject bg001 = Utils.FindChild(gameObject, "beach");
			
		tk2dSprite 		bg001Part1 	= Utils.FindChild(bg001, "beach_part1").GetComponent<tk2dSprite>();
		tk2dSprite 		bg001Part2 	= Utils.FindChild(bg001, "beach_part2").GetComponent<tk2dSprite>();
		tk2dSprite 		bg001Part3 	= Utils.FindChild(bg001, "beach_part3").GetComponent<tk2dSprite>();
		tk2dSprite 		bg001Part4 	= Utils.FindChild(bg001, "beach_part4").GetComponent<tk2dSprite>();		
		tk2dSprite 		bg001Part5 	= Utils.FindChild(bg001, "beach_part5").GetComponent<tk2dSprite>();
		tk2dSprite 		bg001Part6 	= Utils.FindChild(bg001, "beach_part6").GetComponent<tk2dSprite>();
		
		tk2dSprite[] bg001Parts 	= new tk2dSprite[]{bg001Part1, bg001Part2, bg001Part3, bg001Part4, bg001Part5, bg001Part6};
		
		RouteItem 	route0 	= new RouteItem();
		route0.indexId 		= 0;
		route0.parts 		= bg001Parts;
		route0.go			= bg001;
		
		routes.Add(0, route0);		
		// </beach>
		
		// <city>
		GameObject bg002 = Utils.FindChild(gameObject, "city");
		
		tk2dSprite 		bg002Part1 	= Utils.FindChild(bg002, "city_part1").GetComponent<tk2dSprite>();
		tk2dSprite 		bg002Part2 	= Utils.FindChild(bg002, "city_part2").GetComponent<tk2dSprite>();
		tk2dSprite 		bg002Part3 	= Utils.FindChild(bg002, "city_part3").GetComponent<tk2dSprite>();
		tk2dSprite 		bg002Part4 	= Utils.FindChild(bg002, "city_part4").GetComponent<tk2dSprite>();		
		tk2dSprite 		bg002Part5 	= Utils.FindChild(bg002, "city_part5").GetComponent<tk2dSprite>();
		tk2dSprite 		bg002Part6 	= Utils.FindChild(bg002, "city_part6").GetComponent<tk2dSprite>();
		
		tk2dSprite[] bg002Parts 	= new tk2dSprite[]{bg002Part1, bg002Part2, bg002Part3, bg002Part4, bg002Part5, bg002Part6}; 
		
		RouteItem 	route1 	= new RouteItem();
		route1.indexId 		= 1;
		route1.parts 		= bg002Parts;
		route1.go			= bg002;
		
		routes.Add(1, route1);
		// </city>
		
		// <desert>
		GameObject bg003 = Utils.FindChild(gameObject, "desert");
		
		tk2dSprite 		bg003Part1 	= Utils.FindChild(bg003, "desert_part1").GetComponent<tk2dSprite>();
		tk2dSprite 		bg003Part2 	= Utils.FindChild(bg003, "desert_part2").GetComponent<tk2dSprite>();
		tk2dSprite 		bg003Part3 	= Utils.FindChild(bg003, "desert_part3").GetComponent<tk2dSprite>();
		tk2dSprite 		bg003Part4 	= Utils.FindChild(bg003, "desert_part4").GetComponent<tk2dSprite>();		
		tk2dSprite 		bg003Part5 	= Utils.FindChild(bg003, "desert_part5").GetComponent<tk2dSprite>();
		tk2dSprite 		bg003Part6 	= Utils.FindChild(bg003, "desert_part6").GetComponent<tk2dSprite>();
		
		tk2dSprite[] bg003Parts 	= new tk2dSprite[]{bg003Part1, bg003Part2, bg003Part3, bg003Part4, bg003Part5, bg003Part6};
		
		RouteItem 	route2 	= new RouteItem();
		route2.indexId 		= 2;
		route2.parts 		= bg003Parts;
		route2.go			= bg003;
		
		routes.Add(2, route2);		
		// </desert>
		
		// <forest>
		GameObject bg004 = Utils.FindChild(gameObject, "forest");
		
		tk2dSprite 		bg004Part1 	= Utils.FindChild(bg004, "forest_part1").GetComponent<tk2dSprite>();
		tk2dSprite 		bg004Part2 	= Utils.FindChild(bg004, "forest_part2").GetComponent<tk2dSprite>();
		tk2dSprite 		bg004Part3 	= Utils.FindChild(bg004, "forest_part3").GetComponent<tk2dSprite>();
		tk2dSprite 		bg004Part4 	= Utils.FindChild(bg004, "forest_part4").GetComponent<tk2dSprite>();		
		tk2dSprite 		bg004Part5 	= Utils.FindChild(bg004, "forest_part5").GetComponent<tk2dSprite>();
		tk2dSprite 		bg004Part6 	= Utils.FindChild(bg004, "forest_part6").GetComponent<tk2dSprite>();
		
		tk2dSprite[] bg004Parts 	= new tk2dSprite[]{bg004Part1, bg004Part2, bg004Part3, bg004Part4, bg004Part5, bg004Part6}; 
		
		RouteItem 	route3 	= new RouteItem();
		route3.indexId 		= 3;
		route3.parts 		= bg004Parts;
		route3.go			= bg004;		
		
		routes.Add(3, route3);
		// </forest>
		
		// <mountain>
		GameObject bg005 = Utils.FindChild(gameObject, "mountain");
		
		tk2dSprite 		bg005Part1 	= Utils.FindChild(bg005, "mountain_part1").GetComponent<tk2dSprite>();
		tk2dSprite 		bg005Part2 	= Utils.FindChild(bg005, "mountain_part2").GetComponent<tk2dSprite>();
		tk2dSprite 		bg005Part3 	= Utils.FindChild(bg005, "mountain_part3").GetComponent<tk2dSprite>();
		tk2dSprite 		bg005Part4 	= Utils.FindChild(bg005, "mountain_part4").GetComponent<tk2dSprite>();		
		tk2dSprite 		bg005Part5 	= Utils.FindChild(bg005, "mountain_part5").GetComponent<tk2dSprite>();
		tk2dSprite 		bg005Part6 	= Utils.FindChild(bg005, "mountain_part6").GetComponent<tk2dSprite>();
		
		tk2dSprite[] bg005Parts 	= new tk2dSprite[]{bg005Part1, bg005Part2, bg005Part3, bg005Part4, bg005Part5, bg005Part6}; 
		
		RouteItem 	route4 	= new RouteItem();
		route4.indexId 		= 4;
		route4.parts 		= bg005Parts;
		route4.go			= bg005;
		
		routes.Add(4, route4);		
		// </mountain>		
		
		SetRouteOnStart();
	}
	
	public void SetRouteOnStart() {
		// Random.Range with int arguments excludes the maximum, so rand is between 0 and 4,
		// matching the dictionary keys.
		int rand = UnityEngine.Random.Range(0, 5);
		foreach(KeyValuePair<int, RouteItem> routeItemEntry in routes) {
			int 		routeIndexId 	= routeItemEntry.Key;
			RouteItem	routeItem 		= routeItemEntry.Value;
			if(rand == routeIndexId) {
				routeItem.go.SetActiveRecursively(true);
				activeRouteItem = routeItem;
			} else { 
				routeItem.go.SetActiveRecursively(false);
			}						
		}		
	
		if(rand == 0) {
			ACTIVE_ROUTE = Route.BEACH;
		} else if(rand == 1) {
			ACTIVE_ROUTE = Route.CITY;
		} else if(rand == 2) {
			ACTIVE_ROUTE = Route.DESERT;
		} else if(rand == 3) {
			ACTIVE_ROUTE = Route.FOREST;
		} else if(rand == 4) {
			ACTIVE_ROUTE = Route.MOUNTAIN;
		} 
	}
	
	/// <summary>
	/// Calls made during a fade are ignored, so one switch has to finish before the next can start.
	/// </summary>
	public void SetNextRoute() {
		
		if(startMorphing) {
			return;
		}
		
		int nextIndex = activeRouteItem.indexId + 1;
		// The cycle runs 0, 1, 2, 3, 4 and wraps back to 0 after mountain.
		if(nextIndex > 4) {
			nextIndex = 0;
		}
		
		nextRouteItem = routes[nextIndex];
		// At z 10 the incoming route sits behind the fading one and shows through as it becomes
		// transparent.
		nextRouteItem.go.transform.localPosition = new Vector3(0, 0, 10);
		nextRouteItem.go.SetActiveRecursively(true);
		
		startMorphing = true;	
		
		if(nextIndex == 0) {
			ACTIVE_ROUTE = Route.BEACH;
		} else if(nextIndex == 1) {
			ACTIVE_ROUTE = Route.CITY;
		} else if(nextIndex == 2) {
			ACTIVE_ROUTE = Route.DESERT;
		} else if(nextIndex == 3) {
			ACTIVE_ROUTE = Route.FOREST;
		} else if(nextIndex == 4) {
			ACTIVE_ROUTE = Route.MOUNTAIN;
		} 
	}
	
	// Do Route Morefing
	private void DoRouteMorphing() {
		
		if(!startMorphing) {
			return;
		}
		
		tk2dSprite[] parts = activeRouteItem.parts;
		// From 255 it takes 51 steps to reach 0. The swap happens on the 52nd step, when alpha
		// becomes -5.
		alpha -= 5;
		for(int i = 0; i < parts.Length; i++) {
			parts[i].color = new Color(1, 1, 1, alpha / 255);
		}
		
		if(alpha < 0) {
			
			startMorphing = false;
			
			// The new route comes forward to z 0 while the old one moves back, gets full opacity
			// again and is deactivated, so it is ready to reuse later in the cycle.
			nextRouteItem.go.transform.localPosition = new Vector3(0, 0, 0);
			activeRouteItem.go.transform.localPosition = new Vector3(0, 0, 10);
			
			for(int i = 0; i < parts.Length; i++) {
				parts[i].color = new Color(1, 1, 1, 1);
			}
			
			activeRouteItem.go.SetActiveRecursively(false);
			activeRouteItem.go.transform.localPosition = new Vector3(0, 0, 0);
			activeRouteItem = nextRouteItem;	
			// Resetting alpha lets the next SetNextRoute start a fresh fade from full opacity.
			alpha = 255;
		}
	}
	
	/// <summary>
	/// Fading runs on fixed steps, so it freezes while GameManager has fixedDeltaTime at 0.
	/// </summary>
	void FixedUpdate() {
		DoRouteMorphing();
	}

	// Update is called once per frame
	void Update () {		
		// Scrolling stops outside play and tutorial, even though a fade that has started keeps
		// running.
		if(!GameManager.CanHeroDrive()) {
			return;
		}			
		
		transform.Translate(Vector3.down * Time.deltaTime * GameManager.CURRENT_HERO_SPEED * GameManager.SPEED_UP_MULTIPLIER, Space.World);
		
		// One background length is added back once the offset reaches it. For example, on a phone
		// y of -1260 becomes -2.
		if(transform.localPosition.y <= -OFFSET_LENGTH) {
			transform.localPosition 	= new Vector3(transform.localPosition.x, 
													  transform.localPosition.y + OFFSET_LENGTH,  
													  startPosition.z);
		}	
	}
}
