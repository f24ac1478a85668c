using System;
using UnityEngine;

/// <summary>
/// Drag-to-reveal card view. The local player drags the card background with one or two fingers,
/// and each change is sent to the room. Other clients replay the moves through ChangeBGPos, with
/// input detection turned off.
/// </summary>
public class RubPokerItem : MonoBehaviour
{
	private bool bPos1Valid;

	private bool bPos2Valid;

	private bool bDetectionInput;

	private int iLastTouchNum;

	private Vector2 v2Finger1 = default(Vector3);

	private Vector2 v2Finger2 = default(Vector3);

	public UISprite spPokerBg;

	public Camera cmGUI;

	private string PokerPath = "Prefab/pokerII/";

	private float fMoveSpeed = 0.75f;

	private float fRoateSpeed = 0.65f;

	private bool isDoingUpdate = true;

	private long lLastSendTime;

	public UILabel lbTime;

	private int mRubEndTimes;

	public Collider bcBg;

	public Collider bcCenter;

	public Collider bcMak;

	public GameObject goOpen;

	public UISprite spAllToAlpha;

	public UISprite spLeftHand;

	public UISprite spCenter;

	public UISprite spRightHand;

	public UILabel lbRubPlayerName;

	private GameObject goPoker;

	/// <summary>
	/// Dead zone in screen pixels. A finger must move at least this far on either axis before the
	/// card follows it.
	/// </summary>
	private float fLastMove = 5f;

	/// <summary>
	/// Angle window, in degrees, that decides the rotation direction in DoRoate.
	/// </summary>
	private float fMinAnger = 45f;

	private float fMaxAnger = 179f;

	private bool isScreenH;

	private Vector3 NewPos = default(Vector3);

	private float fMoveTime;

	private bool isShowPoker;

	private float fAplha;

	private float NewRotationZ;

	private bool isMove;

	private float fBGMoveSpeed;

	private float fBGRotationSpeed;

	private int iAllBGChangeTimes;

	public void InitPokerInfo(int iValue, bool bCanOper, int iEndTime, bool bScreenH, string strPlayerName)
	{
		// Removes the card instance left by a previous call. LoadPokerPrefab names every instance
		// "TempPoker". Walking backwards keeps the child indices valid while destroying.
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			if (base.transform.GetChild(i).name == "TempPoker")
			{
				UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
			}
		}
		goPoker = null;
		if (cmGUI == null)
		{
			cmGUI = GameObject.Find("Camera").GetComponent<Camera>();
		}
		lbRubPlayerName.text = strPlayerName + " " + StringUtility.Localize(10000179, "正在搓牌....");
		LoadPokerPrefab(iValue);
		if (bCanOper)
		{
			Input.multiTouchEnabled = true;
			bDetectionInput = true;
			isDoingUpdate = true;
			iLastTouchNum = 0;
			goOpen.SetActive(true);
		}
		else
		{
			Input.multiTouchEnabled = false;
			bDetectionInput = false;
			isDoingUpdate = false;
			iLastTouchNum = 0;
			goOpen.SetActive(false);
		}
		mRubEndTimes = iEndTime;
		int num = iEndTime - Singleton<ServerTime>.Instance.CurServerTime;
		// Cancelling first keeps repeated calls from stacking several one-second countdowns.
		CancelInvoke("RushEndTime");
		if (num > 0)
		{
			InvokeRepeating("RushEndTime", 0f, 1f);
			lbTime.text = num + "s";
		}
		else
		{
			lbTime.text = string.Empty;
		}
		spAllToAlpha.alpha = 1f;
		isMove = false;
		isScreenH = bScreenH;
		bcMak.enabled = bCanOper;
	}

	public void RushEndTime()
	{
		int num = mRubEndTimes - Singleton<ServerTime>.Instance.CurServerTime;
		if (num > 0)
		{
			lbTime.text = num + "s";
			return;
		}
		CancelInvoke("RushEndTime");
		lbTime.text = string.Empty;
	}

	public void HidePokerInfo()
	{
		Input.multiTouchEnabled = false;
		bDetectionInput = false;
		iLastTouchNum = 0;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Any failure while loading hides the whole view rather than showing an empty card.
	/// </summary>
	private void LoadPokerPrefab(int iValue)
	{
		string pokerValue = GetPrefabNameByPokerValue(iValue);
		if (pokerValue == string.Empty)
		{
			HidePokerInfo();
			return;
		}
		string path = PokerPath + pokerValue;
		GameObject gameObject = Resources.Load(path) as GameObject;
		if (gameObject == null)
		{
			HidePokerInfo();
			return;
		}
		GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject);
		if (gameObject2 == null)
		{
			HidePokerInfo();
			return;
		}
		gameObject2.transform.parent = base.gameObject.transform;
		gameObject2.name = "TempPoker";
		gameObject2.transform.localPosition = Vector3.zero;
		gameObject2.transform.localScale = Vector3.one;
		gameObject2.transform.localRotation = Quaternion.identity;
		gameObject2.SetActive(value: true);
		goPoker = gameObject2;
		if ((bool)spPokerBg)
		{
			spPokerBg.transform.localPosition = Vector3.zero;
			spPokerBg.transform.localRotation = Quaternion.identity;
			spPokerBg.gameObject.SetActive(value: true);
		}
		bPos1Valid = false;
		bPos2Valid = false;
		iLastTouchNum = 0;
		fMoveTime = 0f;
		isShowPoker = false;
		ShowTwoFighter();
	}

	/// <summary>
	/// The last digit picks the prefix (0-3) and the rest is the rank, zero-padded to three digits.
	/// For example, 142 gives "poker_c_001" because rank 14 is remapped to 1, and 53 gives
	/// "poker_d_005". A last digit of 4-9 adds no prefix. An id of 0 or less returns empty, which
	/// the caller treats as a load failure.
	/// </summary>
	private string GetPrefabNameByPokerValue(int id)
	{
		if (id <= 0)
		{
			return string.Empty;
		}
		string text = string.Empty;
		int num = id % 10;
		int num2 = id / 10;
		switch (num)
		{
		case 0:
			text = "poker_a_";
			break;
		case 1:
			text = "poker_b_";
			break;
		case 2:
			text = "poker_c_";
			break;
		case 3:
			text = "poker_d_";
			break;
		}
		if (num2 == 14)
		{
			num2 = 1;
		}
		return text + $"{num2:D3}";
	}

	private void Update()
	{
		if (cmGUI == null)
		{
			cmGUI = GameObject.Find("Camera").GetComponent<Camera>();
		}
		// Runs before the input gate, so moves received from the server still animate on clients
		// that cannot touch the card.
		CheckMove();
		if (!bDetectionInput || !isDoingUpdate || cmGUI == null)
		{
			return;
		}
		// On the first frame of a touch, a finger on the centre collider highlights the centre,
		// and any other finger highlights the hands. SetTwoFighterAlpha clears the send timer, so
		// this is sent at once.
		if (iLastTouchNum == 0 && Input.touchCount >= 1)
		{
			bool bAlpha = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Vector2 position = Input.GetTouch(i).position;
				Ray ray = cmGUI.ScreenPointToRay(position);
				if (Physics.Raycast(ray, out var hitInfo, 1000f) && bcCenter == hitInfo.collider)
				{
					bAlpha = true;
					break;
				}
			}
			SetTwoFighterAlpha(bAlpha, bSendToServer: true);
		}
		if (Input.touchCount <= 2 && Input.touchCount > 0)
		{
			// Whenever the finger count changes, only new baselines are recorded. No movement is
			// applied that frame.
			if (iLastTouchNum != Input.touchCount)
			{
				iLastTouchNum = Input.touchCount;
				fMoveTime = 0f;
				bPos1Valid = false;
				bPos2Valid = false;
				if (iLastTouchNum == 1)
				{
					v2Finger1 = Input.GetTouch(0).position;
					bPos1Valid = true;
				}
				else if (iLastTouchNum == 2)
				{
					v2Finger1 = Input.GetTouch(0).position;
					v2Finger2 = Input.GetTouch(1).position;
					bPos1Valid = true;
					bPos2Valid = true;
				}
			}
			else if (bPos1Valid && bPos2Valid && iLastTouchNum == 2)
			{
				Vector2 position2 = Input.GetTouch(0).position;
				Vector2 position3 = Input.GetTouch(1).position;
				int num = 0;
				// Both fingers must be on the background to move it. A finger on the centre
				// collider also counts if the background lies behind it along the same ray.
				Ray ray2 = cmGUI.ScreenPointToRay(position2);
				if (Physics.Raycast(ray2, out var hitInfo2, 1000f))
				{
					if (bcBg == hitInfo2.collider)
					{
						num++;
					}
					else if (bcCenter == hitInfo2.collider)
					{
						RaycastHit[] array = Physics.RaycastAll(ray2, 1000f);
						if (array.Length != 0)
						{
							for (int j = 0; j < array.Length; j++)
							{
								if (array[j].collider == bcBg)
								{
									num++;
									break;
								}
							}
						}
					}
				}
				Ray ray3 = cmGUI.ScreenPointToRay(position3);
				if (Physics.Raycast(ray3, out var hitInfo3, 1000f))
				{
					if (bcBg == hitInfo3.collider)
					{
						num++;
					}
					else if (bcCenter == hitInfo3.collider)
					{
						RaycastHit[] array2 = Physics.RaycastAll(ray3, 1000f);
						if (array2.Length != 0)
						{
							for (int j = 0; j < array2.Length; j++)
							{
								if (array2[j].collider == bcBg)
								{
									num++;
									break;
								}
							}
						}
					}
				}
				if (num < 2)
				{
					v2Finger1 = position2;
					v2Finger2 = position3;
					fMoveTime = 0f;
					return;
				}
				// Deltas are measured over at least 0.1 s of accumulated frames, not per frame.
				fMoveTime += Time.deltaTime;
				if (!(fMoveTime >= 0.1f))
				{
					return;
				}
				float num2 = position2.x - v2Finger1.x;
				float num3 = position2.y - v2Finger1.y;
				float num4 = position3.x - v2Finger2.x;
				float num5 = position3.y - v2Finger2.y;
				if (Mathf.Abs(num2) < fLastMove && Mathf.Abs(num3) < fLastMove && Mathf.Abs(num4) < fLastMove && Mathf.Abs(num5) < fLastMove)
				{
					return;
				}
				if (Mathf.Abs(num2) < fLastMove && Mathf.Abs(num3) < fLastMove)
				{
					// Only one finger moved, so the card rotates around the still finger. When
					// DoRoate reports no change, the early return keeps the old baselines, and the
					// delta keeps growing until it passes a threshold.
					if (DoRoate(position2, position3, num4, num5, bFirstPosChange: false, num2 * num2 + num3 * num3))
					{
						return;
					}
				}
				else if (Mathf.Abs(num4) < fLastMove && Mathf.Abs(num5) < fLastMove)
				{
					if (DoRoate(position3, position2, num2, num3, bFirstPosChange: true, num4 * num4 + num5 * num5))
					{
						return;
					}
				}
				else
				{
					float num6 = Vector2.Angle(new Vector2(num2, num3), new Vector2(num4, num5));
					// Fingers moving more than 100 degrees apart, as in a pinch, are ignored. The
					// baselines are kept as they were.
					if (num6 > 100f)
					{
						return;
					}
					Vector2 vector = new Vector2(num2, num3);
					Vector2 vector2 = new Vector2(num4, num5);
					if (!isScreenH)
					{
						// Vector2.Max works per component, so this picks the first finger only
						// when both of its components are at least as large.
						if (Vector2.Max(vector, vector2) == vector)
						{
							// The delta is scaled from screen pixels to a 1136-unit-tall layout.
							// For example, 100 px on a 1920 px-high screen gives 100 / 1920 * 1136
							// * 0.75 ≈ 44.4 units.
							float x = num2 / (float)Screen.height * 1136f * fMoveSpeed;
							float y = num3 / (float)Screen.height * 1136f * fMoveSpeed;
							spPokerBg.transform.localPosition += new Vector3(x, y, 0f);
						}
						else
						{
							float x2 = num4 / (float)Screen.height * 1136f * fMoveSpeed;
							float y2 = num5 / (float)Screen.height * 1136f * fMoveSpeed;
							spPokerBg.transform.localPosition += new Vector3(x2, y2, 0f);
						}
					}
					else if (Vector2.Max(vector, vector2) == vector)
					{
						float x3 = num2 / (float)Screen.height * 640f * fMoveSpeed;
						float y3 = num3 / (float)Screen.height * 640f * fMoveSpeed;
						// In landscape the reference height is 640. Screen x maps to negative
						// local y, and screen y maps to local x.
						spPokerBg.transform.localPosition += new Vector3(y3, 0f - x3, 0f);
					}
					else
					{
						float x4 = num4 / (float)Screen.height * 640f * fMoveSpeed;
						float y4 = num5 / (float)Screen.height * 640f * fMoveSpeed;
						spPokerBg.transform.localPosition += new Vector3(y4, 0f - x4, 0f);
					}
					SendPosToSever();
				}
				v2Finger1 = position2;
				v2Finger2 = position3;
				fMoveTime = 0f;
			}
			else
			{
				if (!bPos1Valid || iLastTouchNum != 1)
				{
					return;
				}
				Vector2 position4 = Input.GetTouch(0).position;
				bool flag = false;
				Ray ray4 = cmGUI.ScreenPointToRay(position4);
				if (Physics.Raycast(ray4, out var hitInfo4, 1000f))
				{
					if (bcBg == hitInfo4.collider)
					{
						flag = true;
					}
					else if (bcCenter == hitInfo4.collider)
					{
						RaycastHit[] array3 = Physics.RaycastAll(ray4, 1000f);
						if (array3.Length != 0)
						{
							for (int k = 0; k < array3.Length; k++)
							{
								if (array3[k].collider == bcBg)
								{
									flag = true;
									break;
								}
							}
						}
					}
				}
				if (!flag)
				{
					v2Finger1 = position4;
					return;
				}
				float num7 = position4.x - v2Finger1.x;
				float num8 = position4.y - v2Finger1.y;
				if (num7 <= fLastMove && num7 >= 0f - fLastMove && num8 <= fLastMove && num8 >= 0f - fLastMove)
				{
					return;
				}
				if (!isScreenH)
				{
					num7 = num7 / (float)Screen.height * 1136f * fMoveSpeed;
					num8 = num8 / (float)Screen.height * 1136f * fMoveSpeed;
					spPokerBg.transform.localPosition += new Vector3(num7, num8, 0f);
				}
				else
				{
					num7 = num7 / (float)Screen.height * 640f * fMoveSpeed;
					num8 = num8 / (float)Screen.height * 640f * fMoveSpeed;
					spPokerBg.transform.localPosition += new Vector3(num8, 0f - num7, 0f);
				}
				SendPosToSever();
				v2Finger1 = position4;
			}
		}
		else
		{
			bPos1Valid = false;
			bPos2Valid = false;
			// With more than two touches, the baselines are invalidated, so nothing moves until
			// the count changes again.
			if (Input.touchCount != 0)
			{
				iLastTouchNum = Input.touchCount;
			}
			else if (iLastTouchNum > 0 && Input.touchCount == 0)
			{
				iLastTouchNum = 0;
				// Lifting every finger after OpenPoker(true) hides the card and asks the server to
				// reveal it. Otherwise the card snaps back to the origin.
				if (isShowPoker)
				{
					isShowPoker = false;
					bDetectionInput = false;
					spPokerBg.gameObject.SetActive(value: false);
					GameProtocol.RubShowCard_Req cm = new GameProtocol.RubShowCard_Req();
					NetUtility.Send<GameProtocol.RubShowCard_Req>(cm, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
				}
				else
				{
					// Skipped once the card has been revealed and hidden.
					if (!spPokerBg.gameObject.activeInHierarchy)
					{
						return;
					}
					ShowTwoFighter(bLate: true);
					if (spPokerBg.transform.localPosition != Vector3.zero || spPokerBg.transform.localRotation != Quaternion.identity)
					{
						spPokerBg.transform.localPosition = Vector3.zero;
						spPokerBg.transform.localRotation = Quaternion.identity;
						lLastSendTime = DateTime.Now.Ticks;
						// A zero position and rotation with all three alphas at 0.5 is the reset
						// signal that ChangeBGPos recognises.
						GameProtocol.RubChangeCardPos_Req cm2 = new GameProtocol.RubChangeCardPos_Req
						{
							x = spPokerBg.transform.localPosition.x,
							y = spPokerBg.transform.localPosition.y,
							z = spPokerBg.transform.localEulerAngles.z,
							finger1_x = 0.5f,
							finger2_x = 0.5f,
							finger1_y = 0.5f
						};
						NetUtility.Send<GameProtocol.RubChangeCardPos_Req>(cm2, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
					}
				}
			}
		}
	}

	private void SendPosToSever()
	{
		// Throttled to one send per 5,000,000 ticks, which is 0.5 s. The hand and centre alphas
		// travel in the finger fields.
		if (DateTime.Now.Ticks > lLastSendTime + 5000000)
		{
			lLastSendTime = DateTime.Now.Ticks;
			GameProtocol.RubChangeCardPos_Req cm = new GameProtocol.RubChangeCardPos_Req
			{
				x = spPokerBg.transform.localPosition.x,
				y = spPokerBg.transform.localPosition.y,
				z = spPokerBg.transform.localEulerAngles.z,
				finger1_x = spLeftHand.alpha,
				finger2_x = spRightHand.alpha,
				finger1_y = spCenter.alpha
			};
			NetUtility.Send<GameProtocol.RubChangeCardPos_Req>(cm, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
	}

	public void ChangeBGPos(GameProtocol.RubChangeCardPos newpos)
	{
		// Zero position and rotation means either a reset (all alphas 0.5) or a highlight-only
		// update.
		if (newpos.x == 0f && newpos.y == 0f && newpos.z == 0f)
		{
			if (newpos.finger1_y == 0.5f && newpos.finger1_x == 0.5f && newpos.finger2_x == 0.5f)
			{
				spPokerBg.transform.localPosition = new Vector3(newpos.x, newpos.y);
				spPokerBg.transform.localRotation = Quaternion.identity;
				Invoke("SetSPAlpha", 0.1f);
			}
			else
			{
				CancelInvoke("SetSPAlpha");
				spLeftHand.alpha = newpos.finger1_x;
				spRightHand.alpha = newpos.finger2_x;
				spCenter.alpha = newpos.finger1_y;
			}
			isMove = false;
			return;
		}
		CancelInvoke("SetSPAlpha");
		isMove = true;
		NewPos = new Vector3(newpos.x, newpos.y);
		NewRotationZ = newpos.z;
		// The tween spans half the target frame rate in frames. At 60 fps that is 30 steps, so a
		// 90-unit distance moves 3 units per frame.
		int num = iAllBGChangeTimes = Application.targetFrameRate / 2;
		float num2 = Vector3.Distance(spPokerBg.transform.localPosition, NewPos);
		fBGMoveSpeed = num2 / (float)num;
		float z = spPokerBg.transform.localEulerAngles.z;
		float num3 = 0f;
		num3 = NewRotationZ - z;
		// Wraps the turn into (-180, 180) so it takes the short way. For example, going from 350
		// to 10 gives -340 + 360 = 20.
		if (num3 >= 180f)
		{
			num3 -= 360f;
		}
		else if (num3 <= -180f)
		{
			num3 += 360f;
		}
		fBGRotationSpeed = num3 / (float)num;
		spLeftHand.alpha = newpos.finger1_x;
		spRightHand.alpha = newpos.finger2_x;
		spCenter.alpha = newpos.finger1_y;
	}

	public void OnPressShowDesk()
	{
		spAllToAlpha.alpha = 0.1f;
		if ((bool)goPoker)
		{
			goPoker.SetActive(value: false);
		}
		isDoingUpdate = false;
	}

	public void OnReleaseShowDesk()
	{
		spAllToAlpha.alpha = 1f;
		if ((bool)goPoker)
		{
			goPoker.SetActive(value: true);
		}
		isDoingUpdate = bDetectionInput;
	}

	public void OnClickShowPoler()
	{
		UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
		GameProtocol.RubShowCard_Req cm = new GameProtocol.RubShowCard_Req();
		NetUtility.Send<GameProtocol.RubShowCard_Req>(cm, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
	}

	/// <summary>
	/// Stops once the position reaches its target. The rotation step is applied only on frames
	/// where the position still moves.
	/// </summary>
	private void CheckMove()
	{
		if (isMove)
		{
			if (spPokerBg.transform.localPosition == NewPos)
			{
				isMove = false;
				return;
			}
			if (iAllBGChangeTimes == 0)
			{
				isMove = false;
				return;
			}
			spPokerBg.transform.localPosition = Vector3.MoveTowards(spPokerBg.transform.localPosition, NewPos, fBGMoveSpeed);
			spPokerBg.transform.localEulerAngles = new Vector3(0f, 0f, fBGRotationSpeed + spPokerBg.transform.localEulerAngles.z);
		}
	}

	/// <summary>
	/// The first argument is the still pivot finger and the second is the moving finger's current
	/// position. The method returns true when it made no change, so the caller keeps its baselines.
	/// fDetail is the pivot's squared movement.
	/// </summary>
	private bool DoRoate(Vector2 touchposition, Vector2 touchmove, float xChange, float yChange, bool bFirstPosChange, float fDetail)
	{
		bool result = true;
		int num = 0;
		Vector2 vector = default(Vector2);
		vector = ((!bFirstPosChange) ? (v2Finger2 - touchposition) : (v2Finger1 - touchposition));
		Vector2 vector2 = cmGUI.ScreenToWorldPoint(touchposition);
		Vector2 from = touchmove - touchposition;
		float num2 = Vector2.Angle(from, vector);
		// A sweep of 1 degree or less around the pivot is treated as a plain drag by the moving
		// finger.
		if (num2 <= 1f)
		{
			if (fDetail == 0f)
			{
				return result;
			}
			if (!isScreenH)
			{
				float x = xChange / (float)Screen.height * 1136f * fMoveSpeed;
				float y = yChange / (float)Screen.height * 1136f * fMoveSpeed;
				spPokerBg.transform.localPosition += new Vector3(x, y, 0f);
			}
			else
			{
				float x2 = xChange / (float)Screen.height * 640f * fMoveSpeed;
				float y2 = yChange / (float)Screen.height * 640f * fMoveSpeed;
				spPokerBg.transform.localPosition += new Vector3(y2, 0f - x2, 0f);
			}
			SendPosToSever();
			return false;
		}
		Vector2 from2 = from - vector;
		float num3 = Vector2.Angle(from2, Vector2.up);
		if (!isScreenH)
		{
			if (touchmove.y > touchposition.y)
			{
				if (xChange <= 0f)
				{
					if (num3 >= fMinAnger && num3 <= fMaxAnger)
					{
						num = -1;
					}
				}
				else if (num3 >= fMinAnger && num3 <= fMaxAnger)
				{
					num = 1;
				}
			}
			else if (touchmove.y < touchposition.y)
			{
				if (xChange > 0f)
				{
					if (num3 <= fMaxAnger)
					{
						num = -1;
					}
				}
				else if (num3 <= fMaxAnger)
				{
					num = 1;
				}
			}
		}
		else
		{
			num3 = Vector2.Angle(from2, Vector2.right);
			if (touchmove.x > touchposition.x)
			{
				if (yChange <= 0f)
				{
					if (num3 >= fMinAnger && num3 <= fMaxAnger)
					{
						num = 1;
					}
				}
				else if (num3 >= fMinAnger && num3 <= fMaxAnger)
				{
					num = -1;
				}
			}
			else if (touchmove.x < touchposition.x)
			{
				if (yChange > 0f)
				{
					if (num3 <= fMaxAnger)
					{
						num = 1;
					}
				}
				else if (num3 <= fMaxAnger)
				{
					num = -1;
				}
			}
		}
		if (num == 0)
		{
			return result;
		}
		// RotateAround normalises the axis, so each accepted step turns the card 1 degree. The
		// sign of num sets the direction.
		spPokerBg.transform.RotateAround(vector2, new Vector3(0f, 0f, (float)(0 - num) * num2 * fRoateSpeed), 1f);
		SendPosToSever();
		return false;
	}

	public void OpenPoker(bool bOpen)
	{
		isShowPoker = bOpen;
	}

	private void ShowTwoFighter(bool bLate = false)
	{
		spLeftHand.gameObject.SetActive(value: true);
		spRightHand.gameObject.SetActive(value: true);
		spCenter.gameObject.SetActive(value: true);
		if (bLate)
		{
			Invoke("SetSPAlpha", 0.1f);
			return;
		}
		spLeftHand.alpha = 0.5f;
		spRightHand.alpha = 0.5f;
		spCenter.alpha = 0.5f;
		CancelInvoke("SetSPAlpha");
	}

	public void SetSPAlpha()
	{
		spLeftHand.alpha = 0.5f;
		spRightHand.alpha = 0.5f;
		spCenter.alpha = 0.5f;
	}

	/// <summary>
	/// fAplha keeps its default value of 0 in this class, so the sprites that are not highlighted
	/// become fully transparent.
	/// </summary>
	private void SetTwoFighterAlpha(bool bAlpha, bool bSendToServer)
	{
		if (bAlpha)
		{
			spLeftHand.alpha = fAplha;
			spRightHand.alpha = fAplha;
			spCenter.alpha = 1f;
		}
		else
		{
			spLeftHand.alpha = 1f;
			spRightHand.alpha = 1f;
			spCenter.alpha = fAplha;
		}
		CancelInvoke("SetSPAlpha");
		if (bSendToServer)
		{
			lLastSendTime = 0L;
			SendPosToSever();
		}
	}
}
