/*
 * Manages a unit's visual model. It loads either a placeholder or a real mesh model by ID through
 * GameGlobal.g_res, swaps body meshes and rebinds their bones, attaches body effects, applies
 * outline or shared materials and scaling, and derives anchor points such as head, hands and foot.
 * Each load goes through a request method that records the wanted ID, then a completion callback
 * that drops stale or mismatched results, clears the previous model and calls the overridable
 * handler. A placeholder shown by LoadUnitModel chains into the real model once it arrives. Body
 * results are accepted only after a model has loaded, and clothes are requested only after a body
 * result is applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CModel : CUnitBase
{
	public Transform				transform;
	public Animator					animator;	
	public CharacterController 		controller;
	public CUnitComponent			component		= null;	
	/// <summary>
	/// Only the CollidedBelow bit is read here, by IsGrounded.
	/// </summary>
	public CollisionFlags			collisionFlags	= CollisionFlags.None;
	public Transform				parent			= null;
	public CUnitShadow				shadow			= null;
	
	public int m_iSex;
	public int m_iModelID	= 0;
	public int m_iBodyID	= 0;
	public int m_iClothesID	= 0;
	public int m_iTempID	= 0;					///< 模板索引,line索引
	public int m_iWeaponID	= 0;
	public int m_iWeaponType= 0;
	
	protected CAction 	action = null;		
	protected Vector3  	lookDirection = Vector3.zero;
	protected bool		m_bLoadModelOk	= false;
	/// <summary>
	/// Starts true. LoadModel clears it and LoadEmptyModel sets it, and the completion callback
	/// uses it to decide which incoming model name to accept.
	/// </summary>
	protected bool		m_bEmptyModel	= true;
	protected bool		m_bShowModel	= false;
	protected ArrayList	m_bodyEffects	= new ArrayList();		// 身体上挂的特效
	
	protected bool		m_bParentReset	= false;
	/// <summary>
	/// Set when LoadUnitModel falls back to the placeholder, so that once the placeholder finishes
	/// loading, the callback goes on to request the real model.
	/// </summary>
	private bool		m_bOrderLoadModel = false;
	/// <summary>
	/// ID of the most recent load request. A non-placeholder result whose name doesn't match it is
	/// ignored.
	/// </summary>
	private int			m_iLoadModelID	= 0;
	
	private bool	m_bEnableShareMaterial = true;
	/// <summary>
	/// Multiplier applied to the captured source scale. Values under 0.01, including the initial
	/// zero, make ScaleModel do nothing.
	/// </summary>
	private float	m_fScale		= 0.0f;		// 模型缩放
	/// <summary>
	/// Captured from transform.localScale on the first effective ScaleModel call. Zero means not
	/// yet captured. Keeping it makes each scale relative to the original size, so repeated calls
	/// don't compound.
	/// </summary>
	private Vector3	m_srcScale		= Vector3.zero;
	
	/// 构造
	public CModel()
	{
		transform			= null;
		animator			= null;
		controller			= null;
		component			= null;		
		shadow				= null;
		collisionFlags		= CollisionFlags.None;
		
		action				= new CAction();
		parent				= null;
		m_bShowModel		= false;		
		m_bodyEffects		= new ArrayList();
		m_bOrderLoadModel	= false;
	}		

	//================= Interface =======================
	
	/// unit.
	public virtual CUnit 	GetSelf_unit()		{return null;}
	
	/// player.
	public virtual CPlayer 	GetSelf_player()	{return null;}
	
	/// npc.
	public virtual CNpc 	GetSelf_npc()		{return null;}
	
	/// adorn.
	public virtual CAdorn 	GetSelf_adorn()		{return null;}

	/// ranger.
	public virtual CRanger 	GetSelf_ranger()		{return null;}
	
	/// tower.
	public virtual CTower 	GetSelf_tower()		{return null;}
	
	/// 销毁
	public override void Destroy()
	{
		parent = null;
		base.Destroy();
		ClearModel(); // 必须最后清理
	}

	/// 设置父节点
	public virtual void SetParent(Transform obj, bool bReset = true)
	{
		parent = obj;
		m_bParentReset = bReset;
		// The parent is stored even without a transform, so HaveParent reflects it before any
		// model exists.
		if (transform == null) return;
		// Reattaching zeroes local position and rotation, so the model sits exactly at the
		// parent's origin.
		transform.parent = obj;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);		
	}
	
	/// 是否有父节点
	public bool HaveParent() { return parent != null; }
	
	/// 初始化动画
	public virtual bool InitAnimator()
	{
		// Returns false when no animator has been assigned yet.
		if (animator == null) return false;
		action.InitAnimator(animator);
		return true;
	}
	
	/// 得到动作脚本
	public CAction GetAction() { return action; }
	
	/// 脚下是否有物体
	public bool IsGrounded() { return (collisionFlags & CollisionFlags.CollidedBelow) != 0; }
	
	/// 得到位置信息
	public virtual Vector3 GetPosition() { return (transform != null) ? transform.position : Vector3.zero; }
	
	/// 得到位置信息 xz
	public Vector3 GetPosition_xz() { return new Vector3(GetPosition().x, 0, GetPosition().z); }
	
	/// set 方向
	public virtual void SetLookDirection(Vector3 lookDir)
	{
		// A zero vector has no direction for LookRotation, so it is ignored and the previous
		// facing is kept.
		if (lookDir == Vector3.zero) return;
		// Flattening Y keeps the unit upright. For example, (1, 5, 0) becomes (1, 0, 0) and the
		// model yaws to face +X.
		lookDir.y = 0.0f;
		lookDirection = lookDir;
		if (transform != null)
		transform.rotation = Quaternion.LookRotation(lookDirection);
	}
	
	/// 朝向
	public Vector3 GetLookDirection()
	{
		lookDirection.y = 0.0f;
		// Returns unit length. If no direction was ever set, normalizing zero gives zero.
		return lookDirection.normalized;
	}	
		
	/// 清理模型
	public virtual void ClearModel()
	{
		action.Destroy();
		// A fresh CAction replaces the destroyed one, so later InitAnimator and GetAction calls
		// work on a live instance.
		action = new CAction();	
		
		transform = null;
		animator = null;
		controller = null;

		if (component != null)
		component.DestroyUnit();
		component = null;
		
		ClearBodyEffect();
	}
	
	/// 是否是虚拟模型(例如调试NPC,RANGER,TOWER)
	public bool IsEmptyModel() { return m_bEmptyModel; }
	public bool IsLoadModelOK() { return m_bLoadModelOk; }
	
	/// 加载模型
	public void LoadUnitModel() 
	{ 
		// A nonzero ID whose resource GetRes already returns loads the real model directly.
		// Otherwise the placeholder is loaded first and the real load is ordered to follow.
		if (m_iModelID != 0)
		{
			ResObj res = GameGlobal.g_res.GetRes("model_"+m_iModelID);
			if (res != null)
			{
				LoadModel();
				return;
			}
		}		
		m_bOrderLoadModel = true;
		LoadEmptyModel();			
	}
	
	/// 加载虚拟模型
	public virtual void LoadEmptyModel() 
	{ 
		m_bEmptyModel = true;
		LoadModelEx();
	}	
		
	/// 加载模型
	public virtual void LoadModel() 
	{ 
		m_bEmptyModel = false;
		LoadModelEx();
	}
	protected virtual void LoadModelEx()
	{
		// A destroyed unit makes no new requests.
		if (m_bDestroy) return;
		// Clearing the flag lets the callback accept the next matching result.
		m_bLoadModelOk = false;
		// A placeholder always requests resource ID 0, so the name becomes "model_0".
		int id = m_bEmptyModel ? 0 : m_iModelID;
		LoadModelExEx(id);
	}
	
	protected void LoadModelExEx(int modelid)
	{
		m_iLoadModelID = modelid;
		GameGlobal.g_res.Load_Mesh_Model("model_"+modelid, DownLoadModelOK);     
	}
    private void DownLoadModelOK(ResObj res)
	{
		// Once one result has been accepted, later callbacks are dropped until another request
		// clears m_bLoadModelOk.
		if (res == null || m_bDestroy || m_bLoadModelOk) return;
		 // The name check filters stale results. The placeholder is accepted only while still in
		 // placeholder mode, and a real model only if it matches the latest request. For example,
		 // after requesting model_7 and then model_9, a late model_7 is ignored.
		 if (res._name=="model_"+0)
		 {
			 if (!m_bEmptyModel) return;
		 }
		 else
		 {
			 if (m_bEmptyModel || res._name != "model_"+m_iLoadModelID) return;
		 }
		 ClearModel();	// 设置新模板,必须清理
		 m_bLoadModelOk = true;
		 LoadModelOK(res);
		 // Here a placeholder shown by LoadUnitModel is followed by the request for the real
		 // model.
		 if (m_bEmptyModel && m_bOrderLoadModel) LoadModel();
    }
	
	protected virtual bool LoadModelOK(ResObj res)
	{
		if (res == null) return false;
		GameObject obj = GameGlobal.g_res.GetMeshClone(res);
		if (obj == null) 
		{ 
			UnityEngine.Debug.Log("单位模型错误，obj null.");
			return false;
		}
		// A clone without a CUnitComponent on its root is rejected.
		CUnitComponent uc = obj.transform.GetComponent("CUnitComponent") as CUnitComponent;
		if (uc == null)
		{
			UnityEngine.Debug.Log("单位模型错误，无CUnitComponent.");
			GameObject.Destroy(obj);		// 清理掉不然会导致动作混乱的
			return false;
		}
		
		// The component is initialised with GetSelf_unit, which returns null in this class unless
		// a subclass overrides it.
		uc.Init(GetSelf_unit());
		m_bLoadModelOk = true;
		// Placeholder models keep their materials. Only real models get outline or showcase
		// shading.
		if (!IsEmptyModel())
		OnMaterialMainColor();
		
		// Reapplies any stored scale to the newly loaded model.
		ScaleModel();
		return true;
	}

	/// 加载身体
	public virtual void LoadModel_body()
	{
		// A body needs a real model, a live unit and a nonzero body ID.
		if (m_iBodyID == 0 || m_bDestroy || m_bEmptyModel) return;
		ClearBodyEffect();		
		// The current model is hidden while the body loads, and the callback shows it again after
		// applying the result.
		if (component!=null && component.IsShow())
		HideUnit_model();
		// The resource name combines model and body. For example, model 3 with body 5 gives
		// "body_3_5".
		GameGlobal.g_res.Load_Mesh_Model("body_"+m_iModelID+"_"+m_iBodyID,DownLoadModelBodyOK);        
	}
	private void DownLoadModelBodyOK(ResObj res)
	{
		if (res == null || m_bDestroy || !IsLoadModelOK() || transform == null || m_iBodyID == 0) return;
		// Drops results for a body or model ID that has changed since the request.
		if (res._name!="body_"+m_iModelID+"_"+m_iBodyID) return;
		
		LoadModelBodyOK(res);     
		
		ShowUnit_model();      
		
		// Clothes are requested only after the body step, since their resource name includes the
		// body ID.
		if (m_iClothesID != 0)
			LoadModel_clothes();	
    }
	
	/// 动态换身体
	protected virtual bool LoadModelBodyOK(ResObj res)
	{
		if (res == null) return false;
		GameObject obj = GameGlobal.g_res.GetMeshClone(res);
		if (obj == null || component == null) 
		{ 
			// Each failure path here resets m_iBodyID to 0, so later clothes and share-material
			// keys use body 0.
			m_iBodyID = 0; 
			UnityEngine.Debug.Log("单位更换身体错误，obj null or component null.");
			return false;
		}

		SkinnedMeshRenderer myskinMeshRender = null;
		SkinnedMeshRenderer srcSkinMeshRender = null;
		Transform myBody = component.GetBodyModel();
		if (myBody == null)
		{			
			m_iBodyID = 0;
			UnityEngine.Debug.Log("单位更换身体错误，FindBody myBody null.");
			return false;
		}
		myskinMeshRender = myBody.GetComponent<SkinnedMeshRenderer>();
		if (myskinMeshRender == null)
		{
			m_iBodyID = 0;
			UnityEngine.Debug.Log("单位更换身体错误，MyskinMeshRender null.");
			return false;
		}
		
		Transform objBody = FindBody(obj.transform);
		if (objBody == null)
		{			
			m_iBodyID = 0;
			UnityEngine.Debug.Log("单位更换身体错误，FindBody objBody null.");
			return false;
		}	
		srcSkinMeshRender = objBody.GetComponent<SkinnedMeshRenderer>();
		if (srcSkinMeshRender == null)		
		{
			m_iBodyID = 0;
			UnityEngine.Debug.Log("单位更换身体错误，SrcSkinMeshRender null.");
			return false;
		}
		
		// The existing renderer's material, mesh and bones are replaced from the clone's, so the
		// unit's own skeleton drives the new mesh.
		ChangeSkinMeshRender(ref myskinMeshRender, ref srcSkinMeshRender);
		
		/// 挂特性
		CUnitBodyEffect bodyeffect = obj.GetComponent("CUnitBodyEffect") as CUnitBodyEffect;
		// Each bone name listed by the effect component is matched by name against the unit's
		// bones. The effect object with the same index is moved under that bone, zeroed, activated
		// and recorded so ClearBodyEffect can remove it later.
		if (bodyeffect != null)
		{
			Transform[] bones = component.GetBones();
			string[] tarbones = bodyeffect.GetBonesNames();			
			if (bones != null && bones.Length > 0 && tarbones != null)
			{
				int i=0;
				foreach (string name in tarbones)
				{
					// i advances for every name, even when no effect exists for it, so names and
					// effect objects stay paired by index.
					GameObject effect_obj = bodyeffect.GetEffectObjByBoneIndex(i); i++;
					if (effect_obj == null) continue;
					for (int j=0; j<bones.Length; j++)
					{
						if (name == bones[j].name)
						{
							effect_obj.transform.parent = bones[j];
							effect_obj.transform.localPosition = Vector3.zero;
							effect_obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
							effect_obj.SetActive(true);
							m_bodyEffects.Add(effect_obj);
							break;
						}
					}
				}
			}
		}
		
		// The clone only supplies assets. Effect objects already reparented onto the unit's bones
		// are no longer its children and remain.
		GameObject.Destroy(obj);	
		OnMaterialMainColor();
		return true;
	}
	
	/// 恢复裸体
	public virtual void ResetModel_body()
	{
		if (m_iModelID == 0 || m_bDestroy) return;
		ClearBodyEffect();	// 身体上挂的的特效清卸载
		GameGlobal.g_res.Load_Mesh_Model("model_" + m_iModelID, ReLoadModel_bodyOK);
		
		// IDs are reset right after the request, so a body callback still pending fails its
		// m_iBodyID check and is dropped.
		m_iBodyID		= 0;
		m_iClothesID	= 0;
	}
	
	protected virtual void ReLoadModel_bodyOK(ResObj res)
	{
		if (res == null || m_bDestroy || transform == null || m_iModelID == 0) return;
		GameObject obj = GameGlobal.g_res.GetMeshClone(res);
		if (obj == null) 
		{ 
			UnityEngine.Debug.Log("单位还原裸体身体错误，obj null.");
			return;
		}

		SkinnedMeshRenderer myskinMeshRender = null;
		SkinnedMeshRenderer srcSkinMeshRender = null;
		// Unlike LoadModelBodyOK, the target body is found as the child named "body" under the
		// model transform, not through the component.
		Transform myBody = FindBody(transform);
		if (myBody == null)
		{			
			m_iBodyID = 0;
			// Each failure destroys the clone before returning, so no copy is left behind.
			GameObject.Destroy(obj);
			UnityEngine.Debug.Log("单位还原裸体身体错误，FindBody myBody null.");
			return;
		}
		myskinMeshRender = myBody.GetComponent<SkinnedMeshRenderer>();
		if (myskinMeshRender == null)
		{
			m_iBodyID = 0;
			GameObject.Destroy(obj);
			UnityEngine.Debug.Log("单位还原裸体身体错误，MyskinMeshRender null.");
			return;
		}
		
		Transform objBody = FindBody(obj.transform);
		if (objBody == null)
		{			
			m_iBodyID = 0;
			GameObject.Destroy(obj);
			UnityEngine.Debug.Log("单位还原裸体身体错误，FindBody objBody null.");
			return;
		}	
		srcSkinMeshRender = objBody.GetComponent<SkinnedMeshRenderer>();
		if (srcSkinMeshRender == null)		
		{
			m_iBodyID = 0;
			GameObject.Destroy(obj);
			UnityEngine.Debug.Log("单位还原裸体身体错误，SrcSkinMeshRender null.");
			return;
		}
		
		ChangeSkinMeshRender(ref myskinMeshRender, ref srcSkinMeshRender);
		GameObject.Destroy(obj);	
		
		m_iBodyID		= 0;
		m_iClothesID	= 0;
		
		OnMaterialMainColor();
    }

	/// 加载衣服
	public virtual void LoadModel_clothes()
	{
		if (m_iClothesID == 0 || m_bDestroy || IsEmptyModel()) return;
		GameGlobal.g_res.Load_Mesh_Model("clothes_"+m_iModelID+"_"+m_iBodyID+"_"+m_iClothesID, DownLoadClothesOK);
	}	
	private void DownLoadClothesOK(ResObj res)
	{
		if (res == null || m_bDestroy || !IsLoadModelOK()|| transform == null || m_iClothesID == 0 || IsEmptyModel()) return;		
		LoadModelClothesOK(res);
    }
	
	/// 动态换衣服
	protected virtual bool LoadModelClothesOK(ResObj res)
	{
		// Returns false here. Any clothes swap has to come from an override.
		return false;
	}
	
	/// 设置表面
	protected virtual void OnMaterialMainColor()
	{
		if (component == null || component.GetBodyModel() == null) return;
		Transform body = component.GetBodyModel();
		Transform rw = component.GetWeaponModel_right();
		Transform lw = component.GetWeaponModel_left();
		// Showcase mode switches body and weapons to the basic toon shader with white. Otherwise
		// each part first tries a shared material and falls back to GameApi.ToonShader_Outline
		// only when none is substituted.
		if (m_bShowModel)
		{
			if (body != null) OnChangeToShowModel(body);
			if (rw!=null) OnChangeToShowModel(rw);
			if (lw!=null) OnChangeToShowModel(lw);
		}
		else
		{
			if (body!=null && !CheckShareMaterial_body(body, Color.black))
			GameApi.ToonShader_Outline(body, 1.0f, 0.002f);
				
			if (rw != null && !CheckShareMaterial_weaponRight(rw, Color.black))
			GameApi.ToonShader_Outline(rw, 1.0f, 0.002f);
			
			if (lw != null && !CheckShareMaterial_weaponLeft(lw, Color.black))
			GameApi.ToonShader_Outline(lw, 1.0f, 0.002f);
		}
	}
	
	protected void ChangeModelOutLineColor(Color c)
	{
		if (component == null || component.GetBodyModel() == null) return;
		Transform body = component.GetBodyModel();		
		// The colour is written to the renderer's material only when no shared material was
		// substituted. With sharing, the colour goes into the cache lookup instead.
		if (!CheckShareMaterial_body(body, c))
		body.GetComponent<Renderer>().sharedMaterial.SetColor("_OutlineColor", c);
		
		Transform rw = component.GetWeaponModel_right();
		if (rw != null && !CheckShareMaterial_weaponRight(rw, c))
		rw.GetComponent<Renderer>().sharedMaterial.SetColor("_OutlineColor", c);

		Transform lw = component.GetWeaponModel_left();
		if (lw != null && !CheckShareMaterial_weaponLeft(lw, c))
		lw.GetComponent<Renderer>().sharedMaterial.SetColor("_OutlineColor", c);
	}
	
	
	/// intreface =============================
	
	/// 名字位置	
	public override Vector3 GetPosition_Name() { return GetPosition_ControllerHead(); }	
	
	/// 冲撞Caps体积中点
	public Vector3 GetPosition_ControllerCentor() { return controller==null ? GetPosition()+Vector3.up/2 : GetPosition()+Vector3.up*(controller.height*0.6f); }
	/// 冲撞Caps体积顶点
	public Vector3 GetPosition_ControllerHead() 
	{ 
		// Takes the top of the controller capsule and raises it to the head bone if the head is
		// higher. For example, position y 0, height 1.8 and head at 1.95 give y 1.95.
		Vector3 hpos = (controller==null) ? GetPosition()+Vector3.up : GetPosition()+Vector3.up*controller.height; 
		float h = GetPosition_Head().y;
		if (hpos.y < h) hpos.y = h;
		return hpos;	
	}
		
	/// 得到头部位置
	public Vector3 GetPosition_Head() 
	{ 
		if (component == null || component.GetHead() == null) return GetPosition()+Vector3.up;
		return component.GetHead().position; 
	}
	
	/// 得到中心点位置
	public Vector3 GetPosition_Centor() 
	{ 
		if (component == null || component.GetBodyCenter() == null) return GetPosition()+Vector3.up/2;
		return component.GetBodyCenter().position; 
	}
	
	/// 得到本身中点
	public Vector3 GetPosition_CentorLocal() 
	{ 
		if (component == null || component.GetBodyCenter() == null) return Vector3.up/2;
		return component.GetBodyCenter().localPosition; 
	}	

	/// 得到左手位置
	public Vector3 GetPosition_LeftHand() 
	{ 
		if (component == null || component.GetLeftHand() == null) return GetPosition();
		return component.GetLeftHand().position; 
	}	
	
	/// 得到右手位置
	public Vector3 GetPosition_RightHand() 
	{ 
		if (component == null || component.GetRightHand() == null) return GetPosition();
		return component.GetRightHand().position; 
	}
	
	/// 得到前方位置
	public Vector3 GetPosition_Front() { return controller==null?GetPosition_Centor():GetPosition_Centor()+GetLookDirection()*controller.radius*0.75f; }	
	
	/// 飞镖位置
	public virtual Vector3 GetPosition_Dart() 
	{ 
		Vector3 pos = GetPosition_RightHand();
		// Offsets 0.1 units from the right hand along the flattened facing direction.
		return pos + GetLookDirection()*0.1f;
	}
	
	/// 落地位置
	public Vector3	GetPosition_Foot()
	{
		// With a controller, returns 0.03 above the origin. For example, y 2.0 becomes 2.03.
		return controller==null ? GetPosition()+Vector3.zero : GetPosition()+Vector3.up*(0.03f);
	}
	
	/// 获得武器(右或左)
	public Transform GetMainWeapon() 
	{
		if (component == null) return null;
		// Prefers the right weapon and falls back to the left. Returns null if both are missing.
		return (component.GetWeaponModel_right()==null) ? component.GetWeaponModel_left() : component.GetWeaponModel_right(); 
	}	
	
	/// 获得武器(左或右)
	public Transform GetAssistantWeapon() 
	{ 
		if (component == null) return null;
		return component.GetWeaponModel_left(); 
	}	
	
	//
	// Tools ========================
	//
	
	protected void ChangeSkinMeshRender(ref SkinnedMeshRenderer my, ref SkinnedMeshRenderer src)
	{
		my.sharedMaterial = src.sharedMaterial;
		my.sharedMesh = src.sharedMesh;
		
		// Candidates are every Transform under the unit's own model, the root included.
		Transform[] transforms = transform.GetComponentsInChildren<Transform>();
		Transform[] srcBones = src.bones;
		List<Transform> boneslist = new List<Transform>();
		// For each source bone, every same-named transform is added, so the list follows source
		// bone order. A name with no match adds nothing, and a name matched twice adds two
		// entries.
		foreach (Transform srcBone in srcBones)
		{
			foreach (Transform myTr in transforms)
			{
				//若骨骼为null 直接continue
				if (srcBone == null || myTr == null)
				    continue;
				if (srcBone.name != myTr.name)continue;
				boneslist.Add(myTr);
			}
		}
		my.bones = boneslist.ToArray();
	}
	
	static Transform FindBody(Transform my)
	{
		if (my == null) return null;
		// Looks only at direct children named "body".
		return my.FindChild("body");
	}
	
	private bool CheckShareMaterial_body(Transform body, Color cl)
	{
		if (!m_bEnableShareMaterial) return false;
		if (body != null)
		{
			SkinnedMeshRenderer sk = body.GetComponent<SkinnedMeshRenderer>();
			if (sk != null && sk.sharedMaterial != null)
			{
				// The cache key is "u" + model + "_" + body. For example, model 3 with body 5
				// gives "u3_5". On a hit, the renderer switches to the shared material.
				Material newmat = CShareMaterials.Inst().GetUnitShareMaterials("u"+m_iModelID+"_"+m_iBodyID, sk.sharedMaterial, cl, 1.0f, 0.002f);
				if (newmat != null) { sk.sharedMaterial = newmat; return true; }
			}
		}
		return false;
	}
	private bool CheckShareMaterial_weaponRight(Transform weapon, Color cl)
	{
		if (!m_bEnableShareMaterial) return false;
		// A weapon ID of 0 skips the cache, so the caller applies its own outline.
		if (weapon != null && m_iWeaponID != 0)
		{
			SkinnedMeshRenderer sk = weapon.GetComponent<SkinnedMeshRenderer>();
			if (sk != null && sk.sharedMaterial != null)
			{
				Material newmat = CShareMaterials.Inst().GetUnitShareMaterials("r"+m_iModelID+"_"+m_iWeaponType+"_"+m_iWeaponID, sk.sharedMaterial, cl, 1.0f, 0.002f);
				if (newmat != null) { sk.sharedMaterial = newmat; return true; }
			}
		}
		return false;
	}
	private bool CheckShareMaterial_weaponLeft(Transform weapon, Color cl)
	{
		if (!m_bEnableShareMaterial) return false;
		if (weapon != null && m_iWeaponID != 0)		
		{
			SkinnedMeshRenderer sk = weapon.GetComponent<SkinnedMeshRenderer>();
			if (sk != null && sk.sharedMaterial != null)
			{
				// Left and right weapons differ only in the key prefix, "l" versus "r", so they
				// get separate cache entries.
				Material newmat = CShareMaterials.Inst().GetUnitShareMaterials("l"+m_iModelID+"_"+m_iWeaponType+"_"+m_iWeaponID, sk.sharedMaterial, cl, 1.0f, 0.002f);
				if (newmat != null) { sk.sharedMaterial = newmat; return true; }
			}
		}
		return false;
	}
		
	/// 
	/// 展示模型
	/// 
	public void SetShowModel(bool bShow)
	{
		m_bShowModel = bShow;
	}
	protected void OnChangeToShowModel(Transform trans)
	{
		GameApi.ChangeShader_toonBasic(trans, Color.white);
	}

	///
	/// 特效内容
	///
	protected void ClearBodyEffect()
	{
		if (m_bodyEffects.Count == 0) return;
		// Destroys each recorded effect object. Entries already destroyed elsewhere compare equal
		// to null and are skipped.
		foreach (GameObject obj in m_bodyEffects)
		{
			if (obj != null)
			GameObject.Destroy(obj);
		}
		m_bodyEffects = new ArrayList();
	}	

	///
	/// 模型
	///
	public void ShowUnit_model()
	{
		if ( component == null) return;
		component.SetShow(true);
		// Effects attached to bones are shown and hidden together with the model.
		foreach (GameObject obj in m_bodyEffects)
		{
			if (obj != null)
			obj.SetActive(true);
		}
	}

	public void HideUnit_model()
	{
		if (component == null) return;
		component.SetShow(false);
		foreach (GameObject obj in m_bodyEffects)
		{
			if (obj != null)
			obj.SetActive(false);
		}
	}
	
	///
	/// 影子
	///
	public virtual void ShowUnit_shadow()
	{
		if (shadow == null) return;
		shadow.SetShow(true);
	}
	
	public void HideUnit_shadow()
	{
		if (shadow == null) return;
		shadow.SetShow(false);
	}
	
	/// 是否共享材质
	public void SetEnableShareMaterial(bool bEnable)
	{
		m_bEnableShareMaterial = bEnable;
	}
	
	/// 缩放模型
	public void SetScale(float fscale)
	{
		m_fScale = fscale;
		ScaleModel();
	}
	
	public void ResetScale()
	{
		m_fScale = 1.0f;
		ScaleModel();
	}
	
	private void ScaleModel()
	{
		// With no model, or a scale below 0.01, the model is left untouched.
		if (transform == null || m_fScale < 0.01f) return;
		if (m_srcScale == Vector3.zero)
		{
			m_srcScale = transform.localScale;
		}
		// Multiplies the captured scale uniformly. For example, source (1, 2, 1) with scale 1.5
		// gives (1.5, 3, 1.5).
		transform.localScale = new Vector3(m_srcScale.x * m_fScale,m_srcScale.y * m_fScale,m_srcScale.z * m_fScale);
	}	
}
