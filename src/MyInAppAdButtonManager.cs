/*
 * Holds one in-app ad row and shows each value as it is set: the order, name and description go to
 * the first, second and third UILabel children, and setting the icon name starts a download.
 */
using UnityEngine;
using System.Collections;

public class MyInAppAdButtonManager : MonoBehaviour {
	
	private string _order;
	private string _icon;
	private string _name;
	private string _description;
	private string _url;
	
	public string appOrder{
		get{
			return _order;
		}
		set{
			_order = value;
			this.gameObject.GetComponentsInChildren<UILabel>()[0].text = _order;
		}
	}
	
	public string appIcon{
		get{
			return _icon;
		}
		set{
			_icon = value;
			// Each set starts another download, and the first UITexture child ends up with
			// whichever download finishes last.
			StartCoroutine (ChangeIcon());
		}
	}
	
	public string appName{
		get{
			return _name;
		}
		set{
			_name = value;
			this.gameObject.GetComponentsInChildren<UILabel>()[1].text = _name;
		}
	}
	
	public string appDescription{
		get{
			return _description;
		}
		set{
			_description = value;
			this.gameObject.GetComponentsInChildren<UILabel>()[2].text = _description;
		}
	}
	
	public string appURL{
		get{
			return _url;
		}
		set{
			_url = value;
		}
	}
	
	IEnumerator ChangeIcon()
	{
		string iconURL= "http://company.example/icons/"+_icon;
		WWW www = new WWW (iconURL);
         yield return www;  
		
		UITexture texture_icon = this.gameObject.GetComponentInChildren<UITexture>();
		texture_icon.mainTexture = www.texture;
	}
	
}
