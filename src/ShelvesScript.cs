using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ShelvesScript : MonoBehaviour
{
	// Параметры класса
	private const int topShelfStateMax = 2;
	private const int bottomShelfStateMax = 2;

	// Ссылки на объекты
	public GameObject touchesManager;
	public TouchExtended TouchExtended;
	public GameObject slipper;
	private TouchesManager TouchesManager;
	public RootScript RootScript;
	public GUIScript _gui;

	// Служебные переменные
	public float shelvesZShift;
	private Vector3 shelvesDefPosition;
	private TouchExtended swipeTouch;
	public float scrollShift;
	private float scrollShiftMax;
	public int shelvesState; // состояние полок

	// Перечисление состояний полок
	public enum shelvesStates
	{
		AutoScrollUp = 0,   // Полки скользят вверх автоматически
		AutoScrollDown = 1, // Полки скользят вниз автоматически
		ManualScroll = 2,   // Полки управляются пальцем (скольжение)
		Active = 3,         // Полки видны полностью
		Hidden = 4,         // Полки скрыты за краями экрана
		JarZoomIn = 5,       // Камера подлетает к кувшину
		JarZoomOut = 6,       // Камера возвращается обратно к полкам
		Jar = 7//активная позиция кувшина с увеличенной цифрой
	};

	private Vector3 ShelvesConstShift; // константный сдвиг из-за ассетов полок

	private bool camIsMoving;        // флаг движущейся камеры
	private Vector3 camStartMovePos; // начало движения камеры
	private Vector3 camEndMovePos;   // конец движения камеры
	public float camMoveTime;        // время перемещения камеры
	private float camCurrMovePos;    // текущая позиция камеры

	private bool slipperIsActive;     // флаг активности шлёпки
	public float slipperSpeed;        // сила броска шлёпки
	private float topShelfTopEdgeY;    // координаты верхних и
	private float topShelfBottomEdgeY; // нижних границ верхней
	private float bottomShelfTopEdgeY;  // и нижней полок
	private float bottomShelfBottomEdgeY;
	private GameObject gameMode1;
	private GameObject gameMode2;  // Режим 1,2,3 на нижней полке
	private GameObject gameMode3;  
	private GameObject gameMode4;
	public Texture2D gameModeNormal;
	public Texture2D gameModeGlow; // Текстуры режимов

	private GameObject bottomShelf; // Нижняя полка с ассетом
	private GameObject topShelf; // Верхняя полка с ассетом

	private bool _slipperLaunch; // Запущен ли заход
	private bool _rewardAction; // Идет ли отображение награды для уровня

	// Настраиваемые параметры
	private float scrollShiftHiddenMin = -0.2f; // скорость возврата полок
	public float shelvesAutoScrollSpeed = 0.05f; // скорость автопрокрутки полок
	public float JarZoomInDistance = 0.15f; // расстояние от камеры до кувшина
	private List<Jar> jars = new List<Jar>();
	private int zoomedJar = 1;
	public float jarsAnimSpeed = 2.0f; // скорость проигрывания анимаций кувшинов

	private bool shelvesHelpersAreUpdatedForJar = true;

	public int topShelfState = 2; // состояние верхней полки
	public int bottomShelfState = 2; // состояние нижней полки
	private int topShelfLimiter = 2; // минимальное состояние верхней полки

	private float[] jarGroupsX = new float[3]; // координаты 3 групп кувшинов
	public float topShelfSpeed = 0.1f; // скорость прокрутки полки
	public bool topShelfAutoScroll = true; // прокручивать ли полку автоматически к цели
	public float bottomShelfSpeed = 0.1f; // скорость прокрутки полки
	public bool bottomShelfAutoScroll = true; // прокручивать ли полку автоматически к цели
	public UnityEngine.UI.Button[] _windowsToTurnOff = new UnityEngine.UI.Button[13];

	private void Start()
	{
		//Меняем состояние обуви на тапочки
		if(UniversalPlayerPrefs.GetInt("Shoe") == 0)
		{
			UniversalPlayerPrefs.SetInt("Shoe", 1);
			UniversalPlayerPrefs.Save();
		}

		// Levels 6–11 unlock one more top-shelf group and level 12 and above unlock all of them.
		// topShelfLimiter is the lowest state a right swipe may reach.
		if(UniversalPlayerPrefs.GetInt("LEVEL") > 11)
		{
			topShelfLimiter = 0;
		}
		else if(UniversalPlayerPrefs.GetInt("LEVEL") > 5)
		{
			topShelfLimiter = 1;
		}
		else
		{
			topShelfLimiter = 2;
		}



		// Получаем необходимые ссылки
		TouchesManager = (TouchesManager)touchesManager.GetComponent("TouchesManager");
		RootScript = (RootScript)GameObject.Find ("MainHouses").GetComponent("RootScript");

		// Full travel of the shelves equals the height between the "Top" and "Bottom" markers;
		// scrollShift runs from 0 (hidden) to this value (fully shown).
		scrollShiftMax = GameObject.Find ("Top").transform.localPosition.y - GameObject.Find ("Bottom").transform.localPosition.y;
		gameMode1 = GameObject.Find ("1Mode");
		gameMode2 = GameObject.Find ("2Mode");
		gameMode3 = GameObject.Find ("3Mode");
		gameMode4 = GameObject.Find ("4Mode");
		shelvesState = (int)shelvesStates.Hidden;
		_gui._mode = 1;
		foreach(var win in _windowsToTurnOff)
		{
			win.enabled = true;
		}

		ShelvesConstShift = GameObject.Find ("Top").transform.localPosition; // сдвиг, производимый ассетами полок

		// Horizontal half-FOV is derived from the vertical FOV times aspect; the distance then
		// makes a width of 0.66 world units span the full screen width. The Atan/Tan pair cancels,
		// so this equals 0.66 / (2 * tan(vFOV/2) * aspect).
		shelvesZShift = 0.66f / (2 * Mathf.Tan(Mathf.Atan(Mathf.Tan(Camera.main.fieldOfView * Mathf.Deg2Rad / 2) * Camera.main.aspect))); // сдвиг полок для Камеры
		// Anchors the shelves at the bottom centre of the viewport at that depth, minus the asset
		// offset of the "Top" marker, so the shelf rig sits flush with the screen edge.
		transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, shelvesZShift)) - ShelvesConstShift; // начальное положение полок
		// All later vertical motion is added to this saved local position, so it must be captured
		// after the viewport placement above.
		shelvesDefPosition = transform.localPosition; // сохраняем сдвиг полок по умолчанию
		bottomShelf = GameObject.Find("BottomShelf");
		topShelf = GameObject.Find("TopShelf");
		scrollShift = scrollShiftMax; // сбрасываем прокручивание полок

		// Загружаем кувшины в стургутуру данных и получаем необходимые компоненты
		for(var i = 1; i <= 18; i++)
		{
			// Jar names are zero-padded, as in Jar01…Jar18. The zoom code later strips the first
			// three characters of the hit object's name and parses the rest as the 1-based jar
			// index, so renaming a jar breaks that parse.
			GameObject jarObject = GameObject.Find("Jars/Jar" + (i < 10 ? "0" : "") + i);
			jars.Add (new Jar(jarObject.GetComponentsInChildren<Transform>(), 0, jarsAnimSpeed, jarObject));
		}

		// Задаём известные координаты групп кувшинов
		for(int i = bottomShelfStateMax; i >= 0; i--)
		{
			jarGroupsX[i] = GameObject.Find ("Jars" + i).transform.localPosition.x;
		}
		//Отменяем проверку запуска анимации 1-ого кувшина
		if(UniversalPlayerPrefs.GetInt("SetJar1") != 1)
		{
			UniversalPlayerPrefs.SetInt("SetJar1",1);
			UniversalPlayerPrefs.Save();
		}

		//Показываем кувшины, которые разблокированы на данный момент
		for(int i=0; i<UniversalPlayerPrefs.GetInt("LEVEL")+1; i++)
		{
			if(i<18)
			{
				if (UniversalPlayerPrefs.GetInt("SetJar"+(i+1))==1)jars[i]._stilltime = 150;
				else jars[i]._stilltime = 100;
				jars[i].body.collider.enabled = true;
			}
		}
		//Разопускаем кувшины, которые разблокировали в последний раз
		foreach (var jarr in jars)
		{
			// Seen jars are frozen on frame 150; all others are frozen at the frame set in the
			// constructor.
			if (jarr._stilltime == 150)
			{
				jarr.setAnimFrame(150);
			}
			jarr.stopAnim();
		}

		// Обновляем
		scrollShift = scrollShiftHiddenMin;
		topShelfAutoScroll = true;
		bottomShelfAutoScroll = true;
		Update ();
	}



	// Покадровое обновление состояния полок
	public void Update()
	{
		switch(shelvesState)
		{
		case (int)shelvesStates.AutoScrollUp:
			// Если полки не ушли за нижний край
			if(scrollShift >= 0)
			{
				// Заставляем полки двигаться
				autoScrollUpUpdate();
			}
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach(var win in _windowsToTurnOff)
				{
					win.enabled = true;
				}
				if(!_rewardAction && RootScript._control) _gui._mode = 1;
			}
			// Обновляем позицию полок
			updateShelvesPos();
			break;
		case (int)shelvesStates.AutoScrollDown:
			// Если полки не ушли за нижний край
			if(scrollShift >= 0)
			{
				// Заставляем полки двигаться
				autoScrollDownUpdate();
			}
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach(var win in _windowsToTurnOff)
				{
					win.enabled = true;
				}
				if(RootScript._control) _gui._mode = 1;
			}
			// Обновляем позицию полок
			updateShelvesPos();
			break;
		case (int)shelvesStates.ManualScroll:
			// Если полки не ушли за нижний край
			if(scrollShift >= 0)
			{
				// Заставляем полки двигаться
				manualScrollUpdate();
			}
			else
			{
				shelvesState = (int)shelvesStates.Hidden;
				foreach(var win in _windowsToTurnOff)
				{
					win.enabled = true;
				}
				_gui._mode = 1;
			}
			// Обновляем позицию полок
			updateShelvesPos();
			break;
		case (int)shelvesStates.Active:
			// Сложные сдвиги обуви
			activeUpdate();

			// Обновляем позицию полок
			updateShelvesPos();
			
			break;
		case (int)shelvesStates.Hidden:
			// Возвращаем полки на место
			hiddenUpdate();

			// Обновляем позицию полок
			updateShelvesPos();

			break;
		case (int)shelvesStates.JarZoomIn:
			// Перемещаем камеру ближе к кувшину
			jarZoomInUpdate();
			break;
		case (int)shelvesStates.JarZoomOut:
			// Перемещаем камеру обратно
			jarZoomOutUpdate();

			break;
		case (int)shelvesStates.Jar:
			// Сложные сдвиги обуви
			jarUpdate();

			break;
		default:
			Debug.LogError("Undefined shelvesState");
			break;
		}
		
		// Регулятор анимации кувшинов
		jarsAnimUpdater();

		// Управление прикосновениями
		touchControls();

		// Обновляем состояние слоёв для касания
		stateTouchLayersUpdater();
	}

	private void autoScrollUpUpdate()
	{
		// Двигаем полки вверх
		scrollShift += shelvesAutoScrollSpeed;

		// Если полки докатились до своей позиции
		if(scrollShift >= scrollShiftMax)
		{
			scrollShift = scrollShiftMax;
			shelvesState = (int)shelvesStates.Active;
			foreach(var win in _windowsToTurnOff)
			{
				win.enabled = false;
			}
			if(!_rewardAction) _gui._mode = 3;
		}
	}

	private void autoScrollDownUpdate()
	{
		// Двигаем полки вниз
		scrollShift -= shelvesAutoScrollSpeed;

		// Если полки докатились до своей позиции
		if(scrollShift <= 0)
		{
			scrollShift = 0;
			shelvesState = (int)shelvesStates.Hidden;
			foreach(var win in _windowsToTurnOff)
			{
				win.enabled = true;
			}
			if(!_rewardAction && RootScript._control) _gui._mode = 1;
		}
	}

	private void manualScrollUpdate()
	{
		if(RootScript._control)
		{
		// Если тапка убрана с экрана
		if(swipeTouch.exists == false)
		{
			// Вычисляем к какому состоянию ближе
			if(((swipeTouch.swipeDirection() == (int)TouchExtended.SwipeDirections.Up && scrollShift >= scrollShiftMax / 36) || (swipeTouch.swipeDirection() == (int)TouchExtended.SwipeDirections.Down && scrollShift >= scrollShiftMax * 35 / 36)))
			{
				shelvesState = (int)shelvesStates.AutoScrollUp;
				_gui._mode = 2;
			}
			else
			{
				shelvesState = (int)shelvesStates.AutoScrollDown;
				_gui._mode = 2;
			}
			return;
		}

		// На сколько сдвинулась тапка
		scrollShift += swipeTouch.swipeDeltaPosSinceUpdateInWorld(shelvesZShift - transform.FindChild("Handle").localPosition.z).y;

		// Если полки вверху и тащат вверх
		if(scrollShift >= scrollShiftMax && swipeTouch.swipeDirection() == (int)TouchExtended.SwipeDirections.Up)
		{
			scrollShift = scrollShiftMax;
			shelvesState = (int)shelvesStates.Active;
			foreach(var win in _windowsToTurnOff) // Если мы перемещаем полки, то убираем возможность их также двигать кнопками instantaniously
			{
				win.enabled = false;
			}
			_gui._mode = 3;
		}
		// Если полки внизу и тащат вниз
		else if(scrollShift < 0 && swipeTouch.swipeDirection() == (int)TouchExtended.SwipeDirections.Down)
		{
			scrollShift = 0;
			shelvesState = (int)shelvesStates.Hidden;
			foreach(var win in _windowsToTurnOff) // Если мы перемещаем полки, то убираем возможность их также двигать кнопками instantaniously
			{
				win.enabled = true;
			}
			_gui._mode = 1;
		}
		}
	}

	private void activeUpdate()
	{
		// Пересчитываем экранные границы полок
		if(shelvesHelpersAreUpdatedForJar == true)
		{
			topShelfTopEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/Top").transform.position).y;
			topShelfBottomEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/TopShelfBottomEdge").transform.position).y;
			bottomShelfTopEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/BottomShelfTopEdge").transform.position).y;
			bottomShelfBottomEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/Bottom").transform.position).y;
			shelvesHelpersAreUpdatedForJar = false;
		}
	}

	private void jarUpdate()
	{
		// Пересчитываем экранные границы полок
		if(shelvesHelpersAreUpdatedForJar == false)
		{
			topShelfTopEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/Top").transform.position).y;
			topShelfBottomEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/TopShelfBottomEdge").transform.position).y;
			bottomShelfTopEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/BottomShelfTopEdge").transform.position).y;
			bottomShelfBottomEdgeY = Camera.main.WorldToScreenPoint(GameObject.Find("Shelves/Bottom").transform.position).y;
			shelvesHelpersAreUpdatedForJar = true;
		}
	}

	private void jarZoomInUpdate()
	{
		// Если камера ещё не доехала до точки назначения
		if(camIsMoving)
		{
			// Двигаем её к кувшину
			camCurrMovePos += Time.deltaTime / camMoveTime;
			Camera.main.transform.position = Vector3.Lerp (camStartMovePos, camEndMovePos, camCurrMovePos);

			// Если камера доехала до точки назначения
			if(camCurrMovePos >= 1)
			{
				camIsMoving = false;
			}
		}
		else
		{
			// Переключаемся в режим кувшина
			shelvesState = (int)shelvesStates.Jar;
			_gui._mode = 4;
		}
	}

	private void jarZoomOutUpdate()
	{
		// Если камера ещё не доехала до точки назначения
		if(camIsMoving)
		{
			// Двигаем её к полкам
			camCurrMovePos += Time.deltaTime / camMoveTime;
			// Zoom out reuses the zoom-in endpoints in reverse, so camStartMovePos must still hold
			// the shelves view from the zoom in.
			Camera.main.transform.position = Vector3.Lerp (camEndMovePos, camStartMovePos, camCurrMovePos);

			// Если камера доехала до точки назначения
			if(camCurrMovePos >= 1)
			{
				camIsMoving = false;
				// Заставляем шлепанец там образоваться
				if(_slipperLaunch)
				{
					// The slipper is launched from the camera toward the zoomed jar. The force
					// scales with the distance to the jar, and a fixed torque makes it spin.
					slipperIsActive = true;
					slipper.rigidbody.isKinematic = false;
					slipper.transform.position = Camera.main.transform.position;
					slipper.transform.rotation = Quaternion.Euler(Vector3.zero);
					slipper.rigidbody.velocity = Vector3.zero;
					slipper.rigidbody.AddTorque(new Vector3(-800, 100, 0));
					slipper.rigidbody.AddForce((jars[zoomedJar-1].body.transform.position-Camera.main.transform.position)*slipperSpeed);
					
					GameObject.Find("MainCamera").SendMessage("ShoeSound");
				}
			}
		}
		else if(slipperIsActive != true)
		{
			shelvesState = (int)shelvesStates.Active;
		}
		_gui._mode = 3;
	}

	private void hiddenUpdate()
	{
		// Если в активном состоянии, кнопки не нажатой
		if(((RootScript.rootAnim.speed != 0) || RootScript.isScrollingLR || TouchesManager.scriptIsActive(2) == true))
		{
			// То двигаем полку, скрывая её
			if(scrollShift >= scrollShiftHiddenMin)
			{
				scrollShift -= shelvesAutoScrollSpeed * 2;
			}
			else
			{
				scrollShift = scrollShiftHiddenMin;
			}
		}
		else // если возвращают
		{
			// То двигаем её обратно - в конце кадра
			if(scrollShift + shelvesAutoScrollSpeed < 0)
			{
				scrollShift += shelvesAutoScrollSpeed * 2;
			}
			else
			{
				scrollShift = 0;
			}
		}
	}

	private void stateTouchLayersUpdater()
	{
		// Touch layer 1 (shelves) is active in every state except Hidden, where layer 0 takes
		// over. Touch routing in touchControls depends on this.
		if(shelvesState == (int)shelvesStates.Hidden)
		{
			// Если активен слой
			if(TouchesManager.scriptIsActive(1))
				// Выключаем слой
				TouchesManager.setActiveScript(0); 
		}
		else // если полки не скрыты
		{
			// Если слой выключен
			if(TouchesManager.scriptIsActive (1) == false)
				// Включаем его
				TouchesManager.setActiveScript(1); 
		}
	}

	public void updateShelvesPos()
	{
		transform.localPosition = shelvesDefPosition + new Vector3(0, scrollShift, 0);

		// These are recomputed every frame so that the shelves return to their target groups after
		// the screen rotates.
		updateTopShelfPos(); // каждый раз пересчитывмаем, т.к. при повороте экрана они должны возвращаться
		updateBottomShelfPos();
	}

	private void updateTopShelfPos()
	{
		// Closes the gap to the target group with a step of |gap|^1.1 * speed, so the shelf eases
		// in and slows near the target. With gap 0.5 and speed 0.1 the step is about 0.047. It
		// stops once within 0.008 and then clears the auto-scroll flag, which is what lets jar
		// taps through.
		if(Mathf.Abs(topShelf.transform.localPosition.x - jarGroupsX[topShelfState]) > 0.008f &&
		   topShelfAutoScroll == true)
		{
			topShelf.transform.localPosition += 
				new Vector3(Mathf.Pow (Mathf.Abs(topShelf.transform.localPosition.x - jarGroupsX[topShelfState]), 1.1f) * 
					((topShelf.transform.localPosition.x > jarGroupsX[topShelfState]) ? -1 : 1) * topShelfSpeed,
				            0,
				            0); 
		}
		else
		{
			topShelfAutoScroll = false;
		}
	}

	private void updateBottomShelfPos()
	{
		// Same easing as the top shelf. The bottom shelf state never goes below 1 when swiped, so
		// group 0 is reachable only if the state is set elsewhere.
		if(Mathf.Abs(bottomShelf.transform.localPosition.x - jarGroupsX[bottomShelfState]) > 0.008f &&
		   bottomShelfAutoScroll == true)
		{
			bottomShelf.transform.localPosition += 
				new Vector3(Mathf.Pow(Mathf.Abs(bottomShelf.transform.localPosition.x - jarGroupsX[bottomShelfState]), 1.1f) * 
					((bottomShelf.transform.localPosition.x > jarGroupsX[bottomShelfState]) ? -1 : 1) * bottomShelfSpeed,
				            0,
				            0); 
		}
		else
		{
			bottomShelfAutoScroll = false;
		}
	}



	//Обрабатывает нажатия
	private void touchControls()
	{
		if(RootScript._control)
		{
		// Для каждого тача:
		foreach(var touch in TouchesManager.touches)
		{
			// Если жест - горизонтальное листание/тач, и активен слой полок...
			if((touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Right || touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Left || touch.isTouch() == true) && TouchesManager.scriptIsActive(1))
			{
				// И если это верхняя полка
				if(touch.startPos.y >= topShelfBottomEdgeY && touch.startPos.y <= topShelfTopEdgeY)
				{
					// То работаем с касанием верхней полки
					topShelfTouchControls(touch);
				}
				// Если это нижняя полка
				else if(touch.startPos.y >= bottomShelfBottomEdgeY && touch.startPos.y <= bottomShelfTopEdgeY)
				{
					bottomShelfTouchControls(touch);
				}
				// Если это между полками
				else if(touch.startPos.y >= bottomShelfTopEdgeY && touch.startPos.y <= topShelfBottomEdgeY)
				{
					// Работаем с касанием с "игровыми режимами"
					middleShelfTouchControls(touch);
				}
			}
			else
			{
			// Проверяем, попали ли в handle
			RaycastHit hit;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit))
			{
				// Если попали в ручку (тапка) и локальное управление не занято...
				if(hit.collider.tag == "handle" && _gui._mode != 2 && _gui._mode != 5)
				{
					// И тапка движется вертикально
					if((touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Down
					    || touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Up))
					{
						// То заставляем её управлять полками
						if(shelvesState != (int)shelvesStates.ManualScroll && shelvesState != (int)shelvesStates.JarZoomIn
						   && shelvesState != (int)shelvesStates.JarZoomOut && shelvesState != (int)shelvesStates.Jar)
						   {
							shelvesState = (int)shelvesStates.ManualScroll;
							_gui._mode = 2;
							swipeTouch = touch;
						}
					}
				}
			}
			}
			
			// Если попали пальцем, и фокус не принадлежит другому контролу...
			RaycastHit hit2;
			// A plain tap on the handle toggles between Active and Hidden via the auto-scroll
			// states.
			if(touch.isTouch() && _gui._mode != 2 && _gui._mode != 5 &&
			   Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit2))
			{
				// И попали в handle (тапка)
				if(hit2.collider.tag == "handle" && RootScript._control)
				{
					// И полки в активном или скрытом состоянии...
					if(shelvesState == (int)shelvesStates.Active)
					{
						// Заставляем их скрыться
						shelvesState = (int)shelvesStates.AutoScrollDown;
						if(shelvesState != (int)shelvesStates.Jar) _gui._mode = 2;
					}
					else if(shelvesState == (int)shelvesStates.Hidden)
					{
						// Или вернуться
						shelvesState = (int)shelvesStates.AutoScrollUp;
					}

					// Для кувшинного режима
					if(shelvesState != (int)shelvesStates.Jar) _gui._mode = 2;
				}
				
				// Иначе если наводим на окошко, полки исчезли И это полноценный тап (не свайп/холд)...
				if(hit2.collider.tag == "wincoll" && shelvesState == (int)shelvesStates.Hidden && touch.isSwipe() == false && 
				   touch.isHold() == false && RootScript._control)
				{
					// Обрабатываем касания окошек в корне
					RootScript.WindowTouched(hit2.collider.gameObject);
				}
			}
		}
		}
	}

	// Отработка касания верхней полки
	private void topShelfTouchControls(TouchExtended touch)
	{
		if(RootScript._control)
		{
		// Если это свайп...
		if(touch.isSwipe() && shelvesState != (int)shelvesStates.Jar && shelvesState != (int)shelvesStates.JarZoomIn &&
		   shelvesState != (int)shelvesStates.JarZoomOut && _gui._mode != 2)
		{
			topShelfAutoScroll = false;
			// Двигаем полочку
			topShelf.transform.position += new Vector3(touch.swipeDeltaPosSinceUpdateInWorld(shelvesZShift).x, 0, 0);

			// Если тачка завершилась
			if(touch.exists == false)
			{
				// По обстоятельствам выбираем состояние
				if(touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Left && topShelfState < topShelfStateMax)
				{
					topShelfState++;
				}
				else if(touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Right && topShelfState > topShelfLimiter) 
				{
					topShelfState--;
				}
				topShelfAutoScroll = true;
			}
		}

		// Если это касание и мы наводим на объект из группы "игровых режимов"...
		RaycastHit hit;
		if(touch.isTouch() && shelvesState != (int)shelvesStates.JarZoomIn
			&& shelvesState != (int)shelvesStates.JarZoomOut && _gui._mode != 2
			&& Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit))
		{
			// И наводим на кувшин
			if(hit.collider.tag == "jar")
			{
				// И полки активны и не смещаются
				if(shelvesState == (int)shelvesStates.Active && topShelfAutoScroll == false)
				{
					// Заставляем камеру подъехать к кувшину
					_slipperLaunch = false;
					camIsMoving = true;
					camCurrMovePos = 0;
					camStartMovePos = Camera.main.transform.position;
					// The camera stops JarZoomInDistance in front of the jar and 0.01 below it.
					camEndMovePos = hit.collider.transform.position + new Vector3(0, -0.01f, JarZoomInDistance);
					// Takes the name minus its first three characters, e.g. "Jar07" gives 7;
					// zoomedJar is 1-based and is used as jars[zoomedJar-1].
					zoomedJar = System.Convert.ToInt32(hit.transform.gameObject.name.Remove (0, 3));
					shelvesState = (int)shelvesStates.JarZoomIn;
					_gui._mode = 2;
					hit.collider.gameObject.BroadcastMessage("SelectNumbers");
				}
			}
		}
		}
	}

	// Прекращает вглядывание в кувшин
	public void ZoomingFromJar()
	{
		if(shelvesState == (int)shelvesStates.Jar)
		{
			// Если мы дострожили всех кувшинов...
			if(_gui._numbers._currNum > 0)
				_slipperLaunch = true;

			camIsMoving = true;
			camCurrMovePos = 0;
			shelvesState = (int)shelvesStates.JarZoomOut;
			_gui._mode = 2;
			_gui._numbers = null;
		}
	}

	private void bottomShelfTouchControls(TouchExtended touch)
	{
		if(RootScript._control)
		{
		// Если это свайп и нет фокуса у контрола...
		if(touch.isSwipe() && _gui._mode != 2)
		{
			// Двигаем полочку
			bottomShelf.transform.position += new Vector3(touch.swipeDeltaPosSinceUpdateInWorld(shelvesZShift).x, 0, 0);

			// Если тачка завершилась...
			if(touch.exists == false)
			{
				// По обстоятельствам выбираем состояние
				if(touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Left && bottomShelfState < bottomShelfStateMax)
				{
					bottomShelfState++;
				}
				else if(touch.swipeDirection() == (int)TouchExtended.SwipeDirections.Right && bottomShelfState > 1)
				{
					bottomShelfState--;
				}

				// Автоматически перемещаем
				bottomShelfAutoScroll = true;
			}
		}
		// Если это не свайп...
		else
		{
			// Проверяем, попал ли я в тапочку...
			RaycastHit hit;
			if(touch.isTouch() && Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit))
			{
				// Если попал...
				if(hit.collider.tag == "tapok")
				{
					// Вызываем метод генерации випона и смены
					hit.collider.transform.gameObject.SendMessage("ChooseShoe");
				}
			}
		}
		}
	}

	// Касания ручек выбора игровых режимов не боковой, а центральной полки
	private void middleShelfTouchControls(TouchExtended touch)
	{
		RaycastHit hit;
		if(RootScript._control && touch.isTouch() && _gui._mode != 2 && Physics.Raycast(Camera.main.ScreenPointToRay(touch.currPos), out hit) && hit.collider.tag == "gamemode")
		{
			hit.collider.transform.gameObject.SendMessage("Selected");
		}
	}

	// Регулятор анимации кувшинов
	private void jarsAnimUpdater()
	{
		// Если запущена шлепанка в сторону активного кувшина, и кувшина ещё не затронуло...
		if ((slipper.transform.position - jars[zoomedJar-1].body.transform.position).magnitude <= 0.08f &&
		    jars[zoomedJar-1].getAnimFrame() < 260 && slipperIsActive == true)
		{
			jars[zoomedJar-1].setAnimFrame(260);
			jars[zoomedJar-1].body.BroadcastMessage("ReleaseF");
			GameObject.Find("MainCamera").SendMessage("JarFliesSound");
			// Сбрасываем шлёпанец
			slipper.rigidbody.velocity = Vector3.zero;
			slipper.rigidbody.AddForce(new Vector3(0, slipperSpeed / 10, slipperSpeed * 0.33f));
			slipperIsActive = false;
		}
		
		// Проигрываем анимации кувшинов
		foreach(var jar in jars)
		{
			switch(jar._stilltime)
			{
			case 150: // для ещё лишь открывающихся кувшинов
				// Jars still opening loop back to frame 150 when they reach frames 249–257, so
				// they idle until the slipper pushes them to 260.
				if(jar.getAnimFrame() >= 249 && jar.getAnimFrame() < 258)
				{
					jar.setAnimFrame(150);
				}
					
				jar.playAnim();
				break;
			case 100:
				// Если полки открыты, отмечаем кувшин как просмотренный
				if(shelvesState == (int)shelvesStates.Active)
				{
					jar._stilltime = 150;
					for(var i = 0; i < 18; i++)
					{
						if(jars[i].body.name == jar.body.name)
						{
							UniversalPlayerPrefs.SetInt ("SetJar" + (i+1),1);
							UniversalPlayerPrefs.Save();
						}
					}
				}
				break;
			}
		}
	}

	// Когда пользователь получает новый уровень, показываем "карточку" - систему наград
	public void ShowLevelReward()
	{
		_rewardAction = true;
		shelvesState = (int)shelvesStates.AutoScrollUp;

		// Для 4-ёх игровых режимов дополнительная награда
		switch(UniversalPlayerPrefs.GetInt("GameModeUnlockedPrep"))
		{
		case 1:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 31);
			break;
		case 2:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 32);
			break;
		case 3:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 33);
			break;
		case 4:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 34);
			break;
		case 2002:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2002);
			break;
		case 2003:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2003);
			break;
		case 2004:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2004);
			break;
		case 2005:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2005);
			break;
		case 2006:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2006);
			break;
		case 2007:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2007);
			break;
		case 2008:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2008);
			break;
		case 2009:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2009);
			break;
		case 2010:
			GameObject.Find("KartinkaMenu").SendMessage ("LoadInfoAndShow", 2010);
			break;
		default:
			StartCoroutine ("ShowLevelRewardNewFly");
			break;
		}
	}

	public IEnumerator ShowLevelRewardNewFly()
	{
		// Раскрываем полки на следующую позицию
		if(UniversalPlayerPrefs.GetInt("LEVEL") < 6)
		{
		}
		else if(UniversalPlayerPrefs.GetInt("LEVEL") < 12)
		{
			if(topShelfState > 0)
			{
				topShelfState--;
				topShelfAutoScroll = true;
			}
		}
		else if(UniversalPlayerPrefs.GetInt("LEVEL") < 18)
		{
			if(topShelfState > 0)
			{
				// At levels 12–17 the top shelf steps two groups toward 0, clamped at 0.
				topShelfState-= 2;
				if(topShelfState < 0) topShelfState = 0;
				topShelfAutoScroll = true;
			}
		}

		//Показываем кувшины, которые разблокированы на данный момент
		for(int i=0; i<UniversalPlayerPrefs.GetInt("LEVEL")+1; i++)
		{
			if(i<18)
			{
				if (UniversalPlayerPrefs.GetInt("SetJar"+(i+1))==1)jars[i]._stilltime = 150;
				else jars[i]._stilltime = 100;
				jars[i].body.collider.enabled = true;
			}
		}

		// Дожидаемся разворачивания полок
		if(UniversalPlayerPrefs.GetInt("LEVEL") < 18)
		{
			yield return new WaitForSeconds(6.5f);
		}
		else if(UniversalPlayerPrefs.GetInt("LEVEL") == 18)
		{
			//разбираемся с откреплением шлепка
			yield return new WaitForSeconds(1.0f);
			
			//Закрепление надписи с цифрами
			_gui.ActivationFlyNubers(false);
			yield return new WaitForSeconds(1.5f);
		}
		else if(UniversalPlayerPrefs.GetInt("LEVEL") < 28)
		{
			
			yield return new WaitForSeconds(2.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.01f);
		}
			
		// Разворачиваем целиком
		shelvesState = (int)shelvesStates.AutoScrollDown;
		
		// Сохраняем что мы отправили юзеру награду
		_rewardAction = false;
		// The level-up reward is marked as delivered only after the shelves close, so it is shown
		// again if interrupted earlier.
		UniversalPlayerPrefs.SetInt ("LEVEL_UP_Reward", 0);
		UniversalPlayerPrefs.Save ();

		// Возвращаем управление Камеру
		GameObject.Find("KartinkaMenu").SendMessage ("ReturnControlAb");

		// Проверим, нужно ли показывать PRIZE уровня
		GameObject.Find ("DailyNews").SendMessage ("CheckPrize");
	}

	public void GameModeTextureReset()
	{
		gameMode1.renderer.material.mainTexture = gameModeNormal;
		gameMode2.renderer.material.mainTexture = gameModeNormal;
		gameMode3.renderer.material.mainTexture = gameModeNormal;
		gameMode4.renderer.material.mainTexture = gameModeNormal;
	}

	/// <summary>
	/// One jar on the shelf. Animation frames are read and set through the "Take 001" clip on each
	/// child node that has one.
	/// </summary>
	public class Jar
	{
		// Ссылки на узлы кувшина - там и бабочка, и колбочка
		private Transform[] nodes;

		public GameObject body;

		// Координаты кувшинов в мировых координатах
		public Vector3 position;

		public int _stilltime; // 100 - не смотрели, 150 - смотрели

		// Конструктор
		public Jar(Transform[] nodes, int animTime, float animSpeed, GameObject body)
		{
			this.nodes = nodes;
			setAnimFrame(animTime);
			setAnimSpeed(animSpeed);
			this.body = body;
		}
		
		// Выставляет время анимации
		public void setAnimFrame(int frame)
		{
			foreach(var node in nodes)
			{
				// Если есть анимация
				if(node.animation["Take 001"])
					node.animation["Take 001"].time = frame / node.animation["Take 001"].clip.frameRate;
			}
		}
		
		// Выставляет скорость проигрывания
		public void setAnimSpeed(float speed)
		{
			foreach(var node in nodes)
			{
				// Если есть анимация
				if(node.animation["Take 001"])
					node.animation["Take 001"].speed = speed;
			}
		}
		
		// Считывает моментальный фрейм анимации
		public int getAnimFrame()
		{
			foreach(var node in nodes)
			{
				// Если есть анимация
				if(node.animation["Take 001"])
					return Mathf.FloorToInt(node.animation["Take 001"].time * node.animation["Take 001"].clip.frameRate);
			}
			return 0;
		}
		
		// "Фризит" любую анимацию на кувшине - бабочки и колбочка
		public void stopAnim()
		{
			foreach(var node in nodes)
			{
				// Если есть анимация
				if(node.animation["Take 001"])
					node.animation.Stop();
			}
		}

		// Воспроизводит любую анимацию на кувшине - бабочки и колбочка
		public void playAnim()
		{
			foreach(var node in nodes)
			{
				// Если есть анимация
				if(node.animation["Take 001"])
					node.animation.Play();
			}
		}
	}
}
