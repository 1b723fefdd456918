/*
 * Shop card for one item. It is set up by init and myData, and its lock, buy or equipped marker is
 * refreshed through updateEtat. A tap on the card sends clicMove to the "shop" object. The card's
 * graphics are shown only while it is within three slots of the shelf position computed in
 * FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class item : MonoBehaviour
{
	public shop shopScript;
	private int myPrice;
	private string isDiamond;
	public GUITexture carton;
	public GUITexture poulie;
	public GUITexture item2;
	public Texture2D cartonUnselect;
	public Texture2D cartonSelected;
	private int allReadyBuy;
	public int idItem;
	public int p;
	public GUITexture etat;
	public Texture2D cadenas;
	public Texture2D buy;
	public Texture2D equiped;
	private Hashtable myHash;
	public GameObject promo;
	public GameObject textPromo;
	private int promoNumber;
	private Vector3 startPos;
	private Vector3 endPos;
	
	public void init(int id){
		promo.SetActive(false);
		idItem = id;
	}
	
	public void myData(Hashtable p){
		
		myHash = p;
		myPrice = (int)p["price"];
		isDiamond = (string)p["diamond"];
		promoNumber = (int)p["promo"];
		// Discounted price. For a price of 250 with a 20% promo: 250/100 = 2 in integer division,
		// 2 × 20 = 40, so the price becomes 210.
		float pourcent = Mathf.Floor(myPrice/100 * promoNumber);
		myPrice = (int)(myPrice-pourcent);
		
		allReadyBuy = PlayerPrefs.GetInt((string)p["saveName"]);
		
		if(promoNumber>0){
			promo.SetActive(true);
			textPromo.GetComponent<GUIText>().text = promoNumber+"%";
			foreach(Transform child in textPromo.transform){
				child.GetComponent<GUIText>().text = textPromo.GetComponent<GUIText>().text;
			}
		}
		
	}
	
	/// <summary>
	/// m holds the coin count, the list of equipped asset names, and the index into that list for
	/// this item's slot. An owned item shows equipped when the entry at that index is its asset,
	/// otherwise buy. An unowned item shows a padlock when coins, or PlayerPrefs diamonds for
	/// diamond items, are below the discounted price.
	/// </summary>
	public void updateEtat(object[] m){
		int c = (int)m[2];
		List<string> res = (List<string>)m[1];
		allReadyBuy = PlayerPrefs.GetInt((string)myHash["saveName"]);
		if(allReadyBuy==1){
			if(res[c]!=(string)myHash["asset"]){
				etat.texture = buy;
			}else{
				etat.texture = equiped;
			}
		}else{
			int coin = (int)m[0];
			int diamond = PlayerPrefs.GetInt("diamond");
			if(isDiamond=="false"){
				if(coin<myPrice){
					etat.texture = cadenas;
				}else{
					etat.texture = null;
				}
			}else{
				if(diamond<myPrice){
					etat.texture = cadenas;
				}else{
					etat.texture = null;
				}
			}
		}
	}
	
	public void select(){
		carton.texture = cartonSelected;
	}
	
	public void unselect(){
		carton.texture = cartonUnselect;
	}
	
	public void enable(bool b){
		carton.enabled = b;
		poulie.enabled = b;
		item2.enabled = b;	
	}
	
	/// <summary>
	/// A tap and a drag are told apart by how far the card itself moved between press and release;
	/// under 0.05 counts as a tap.
	/// </summary>
	public void Update(){
		if(Input.GetMouseButtonDown(0)){
			if(carton.HitTest(Input.mousePosition)){
				startPos = transform.position;
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(carton.HitTest(Input.mousePosition)){
				endPos = transform.position;
				float dist = Mathf.Abs(Vector3.Distance(startPos,endPos));
				if(dist<0.05f){
					GameObject shopOb = GameObject.Find("shop");
					shopOb.SendMessage("clicMove", idItem);
				}
			}
		}
	}
	
	public void FixedUpdate(){
		// Slot nearest the centre, from the parent's x offset from 0.5 divided by the item
		// spacing.
		p = Mathf.Abs(Mathf.RoundToInt(((gameObject.transform.parent.transform.position.x-0.5f)/shopScript.spaceBetweenItem)));
		if(idItem > p-4 &&  idItem < p+4 && !item2.enabled){
			enable(true);
		}else if(idItem <= p-4 || idItem >= p+4 && item2.enabled){
			enable(false);
		}
	}
}
