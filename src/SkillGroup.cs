/*
 * Colors and textures the images of one skill shape. Expand-type skills keep their images white
 * and show through a separate grayImage whose alpha is raised. Other types tint their images
 * directly with the player color, a given color or gray.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillGroup : MonoBehaviour
{
	// 色変えで複数同時に色変えたい時用
	[SerializeField]
	List<Image>	images;

	// 灰色で浮かび上がらせたい時用
	[SerializeField]
	Image	grayImage;
	
	public SkillShape parentShape;
	
	/// <summary>
	/// Has no effect unless a DragAndDropItem sits on this same GameObject.
	/// </summary>
	public void SetDragType(DragAndDropItem.DragType dragType)
	{
		var item = this.GetComponent<DragAndDropItem>();
		if(item)
		{
			item.dragType = dragType;
		}
	}
		
	public List<Image>	GetImages()
	{
		return images;
	}
	
	public void SetImage(Texture2D colorTexture, Texture2D grayTexture)
	{
		foreach(Image i in images)
		{
			// Each call builds a new sprite from the whole texture, with its pivot at the
			// bottom-left corner.
			i.sprite = Sprite.Create(colorTexture, new Rect(0,0,colorTexture.width,colorTexture.height), Vector2.zero);
		}
		if(grayImage != null)
		{
			grayImage.sprite = Sprite.Create(grayTexture, new Rect(0,0,grayTexture.width,grayTexture.height), Vector2.zero);
			// The gray overlay starts as fully transparent white, so it stays invisible until
			// SetColor gives it an alpha.
			Color c = Color.white;
			c.a = 0;
			grayImage.color = c;
		}
	}

	public void SetImage(Texture2D texture)
	{
		foreach(Image i in images)
		{
			i.sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), Vector2.zero);
		}
	}
	
	public void SetColor(bool isBlack, SkillType.Type skillType)
	{
		foreach(Image i in images)
		{
			if(SkillShapeType.IsExpandType(skillType))
			{
				i.color = Color.white;
			}
			else
			{
				i.color = ColorUtility.PlayerColor(isBlack);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when the list length differs from the image count. A true entry turns its image
	/// white, and a false one keeps the image's current color; for example, [true, false] whitens
	/// only the first image.
	/// </summary>
	public void SetWhiteColor(List<bool> sameColorCellList)
	{
		if(sameColorCellList.Count != images.Count)
		{
			return;
		}
		
		
		for(int i = 0;i< sameColorCellList.Count;++i)
		{
			if(sameColorCellList[i])
			{
				images[i].color = Color.white;
			}
		}
	}

	public void SetColor(bool isBlack)
	{
		foreach(Image i in images)
		{
			i.color = ColorUtility.PlayerColor(isBlack);
		}
	}
	
	/// <summary>
	/// For non-expand skills every image takes target and alpha is ignored. For expand skills the
	/// images are left as they are, and grayImage is activated and set to white at the given alpha.
	/// </summary>
	public void SetColor(SkillType.Type skillType, Color target, float alpha)
	{
		bool isExpand = SkillShapeType.IsExpandType(skillType);
		
		foreach(Image i in images)
		{
			if(!isExpand)
			{
				i.color = target;
			}
		}

		if(isExpand && grayImage != null)
		{
			if(!grayImage.gameObject.activeSelf)
			{
				grayImage.gameObject.SetActive(true);
			}

			Color c = Color.white;
			c.a = alpha;
			grayImage.color = c;
		}
	}
	
	public void SetNoColor(SkillType.Type type)
	{
		bool isExpand = SkillShapeType.IsExpandType(type);
		
		foreach(Image i in images)
		{
			// IsExpandなら灰色の上に表現するので白を表現する
			if(isExpand)
			{
				i.color = Color.white;
			}
			else
			{
				i.color = ColorUtility.GrayColor();
			}
		}
	}
}
