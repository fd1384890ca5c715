/*
 * Moves the hole across the current platform by dragging and marks the bricks its gravity detector
 * touches. The pointer is converted to a world point, the change since the last frame moves the
 * hole, and checkLimits keeps it inside the platform. Bricks entering the detector lose their
 * constraints and have their layer raised by 3; leaving lowers it again. GameController events
 * reset the hole, slide it to the next level, or stop input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    #region INIT
    public Transform hole;
    public Transform right;

    public Rigidbody rigidbody;

    public ObjectDetector gravityDetector;
    /// <summary>
    /// The hole is placed this far behind the level's Z position, both at a new game and after
    /// sliding to the next level.
    /// </summary>
    private const float Offset = 0.84144384f; //0.84144384

    static float Range = 0.5f; //0.8/1.6 screen width

    #region AWAKE

    private Vector3 _lastPosition;

    private Camera _cam;

    private const float TouchConstant = 0.8f;

    private Vector3 _touch;
    private Vector3 _difference;

    #endregion

    private float _touchMultiplier = 1f;

    private Level _level;

    private Transform _levelTransform;

    #region START

    private void Awake()
    {
        Instance = this;
        _objectQueue = new Queue();
        // The drag step scales with 0.8 / Screen.height. On a screen 1920 pixels high, each unit
        // of converted pointer movement moves the hole about 0.00042.
        _touchMultiplier = TouchConstant / Screen.height;
    }

    private void Start()
    {
        _cam = Camera.main;
        GameController.instance.onNewGame += handleNewGame;
        GameController.instance.onNextLevel += handleNextLevel;
        GameController.instance.onGameOver += handleGameOver;
    }

    #endregion

    private Vector3 _direction;

    private void Update()
    {
        checkTouch();
    }


    private void handleObjectTouched(GameObject obj)
    {
        // Only layers 9 and 10 are raised, to 12 and 13, so a brick already inside is not shifted
        // twice. GravityField also checks the raised layers.
        if (obj.layer == 9 || obj.layer == 10)
        {
            obj
                .GetComponent<Rigidbody>()
                .constraints = RigidbodyConstraints.None;
            obj.layer += 3;
        }
    }

    private Queue _objectQueue;

    private IEnumerator queue()
    {
        int iteration = 0;
        while (true)
        {
            if (_objectQueue.Count != 0)
            {
                iteration++;
                var obj = (GameObject) _objectQueue.Dequeue();

                obj
                    .GetComponent<Rigidbody>()
                    .constraints = RigidbodyConstraints.None;
                obj.layer += 3;

                if (iteration == 10)
                {
                    yield return null;
                    iteration = 0;
                }
            }
            else
            {
                yield return null;
            }
        }
    }

    private void handleObjectUnTouched(GameObject obj)
    {
        // Reverses handleObjectTouched: 12 goes back to 9 and 13 back to 10.
        if (obj.layer == 12 || obj.layer == 13)
        {
            obj.layer -= 3;
        }
    }

    private void handleObjectStayedTouch(GameObject obj)
    {
        var rigid = obj.GetComponent<Rigidbody>();

        var position = rigid.position - transform.position;
        position.y = 0;

        rigid.AddForce(position.normalized * 10f * Time.deltaTime);

        var velocity = rigid.velocity;
        velocity.x = 0;
        velocity.z = 0;
        velocity += Vector3.down * 0.2f * Time.deltaTime;
        rigid.velocity = velocity;
    }

    #endregion

    #region GameEvents

    //On Game Start
    private bool _inputEnabled;

    private bool _gameStarted;

    private void handleNewGame(Level level)
    {
        _level = level;
        _levelTransform = _level.transform;
        calculateSizes();
        enableInput();
        
        var position = hole.transform.position;
        // Only Z changes; the hole keeps its X and Y.
        position.z = _level.transform.position.z - Offset;
        hole.transform.position = position;
        _gameStarted = false;
    }

    //when new level starts (on regular bases)
    private void handleNextLevel(Level level)
    {
        _level = level;

        calculateSizes();
        slideToLevel();
    }

    private void handleGameOver()
    {
        disableInput();
    }

    //when new init but not game start
    private void handleNewLevel(Level level)
    {
        _level = level;
    }

    #endregion

    #region SIZES

    private float _holeRange;

    private void calculateSizes()
    {
        // The hole's radius is the X gap from its centre to the right marker. The platform limits
        // are reduced by this radius so the whole hole stays inside.
        _holeRange = (right.position - hole.position).x;
        _level.platform.calculateLimits(_holeRange);
    }

    #endregion

    #region TOUCH

    private void checkTouch()
    {
        if (!_inputEnabled) return;
        if (Input.GetMouseButtonDown(0))
        {
            if (!_gameStarted)
            {
                GameController.instance.startGame();
                _gameStarted = true;
            }
            calculateTouch();
            // Storing the press point as the last position keeps the first drag frame from jumping
            // by the distance since the previous touch.
            _lastPosition = _touch;
            
        }
        else if (Input.GetMouseButton(0))
        {
            calculateTouch();
            _difference = _touch - _lastPosition;

            hole.localPosition += _difference * _touchMultiplier;
            _lastPosition = _touch;
            checkLimits();

        }
    }

    private void calculateTouch()
    {
        _touch = Input.mousePosition;
        // Z 7.49 is the depth from the camera at which the point is taken. Setting Y to 0 keeps
        // drags from moving the hole vertically.
        _touch.z = 7.49f;
        _touch = _cam.ViewportToWorldPoint(_touch);
        _touch.y = 0f;
    }

    private void checkLimits()
    {
        _direction = hole.position - _level.platform.center.position;
        // Only X and Z are clamped, to ±limit around the platform centre. For example, a limit of
        // 2.5 and an offset of 3.1 gives 2.5.
        _direction.x = Mathf.Clamp(_direction.x, -_level.platform.horizontalLimit, _level.platform.horizontalLimit);
        _direction.z = Mathf.Clamp(_direction.z, -_level.platform.verticalLimit, _level.platform.verticalLimit);

        hole.position = _level.platform.center.position + _direction;
    }

    #endregion

    #region LEVELSLIDE

    private void enableInput()
    {
        _inputEnabled = true;
        gravityDetector.onObjectTriggerEnter = handleObjectTouched;
        gravityDetector.onObjectTriggerExit = handleObjectUnTouched;
        calculateTouch();
        _lastPosition = _touch;
    }

    private void disableInput()
    {
        _inputEnabled = false;
        // Only the enter handler is removed, so bricks leaving the detector still have their layer
        // lowered.
        gravityDetector.onObjectTriggerEnter = null;
    }

    private void slideToLevel()
    {
        disableInput();
        Move moveOut = new Move(hole.gameObject);
        Move moveIn = new Move(hole.gameObject);
        moveOut.moveType = MoveType.LOCAL;
        moveOut.obj.endLocalPosition.x = 0;
        moveOut.animTime = 1f;
        // The second move starts from the first move's callback. The hole first goes to local X 0
        // over 1, then moves in world space to X 0 and the new level's Z minus Offset over
        // Constants.flyTime. Input is turned back on after a delay of 2.8.
        moveOut.callback += moveIn.start;
        moveOut.run();

        moveIn.resetStartValues = true;

        moveIn.moveType = MoveType.WORLD;
        moveIn.animTime = Constants.flyTime;
        moveIn.obj.endPosition.z = _level.transform.position.z - Offset;
        moveIn.obj.endPosition.x = 0;

        Moves.instance.executeWithDelay(enableInput, 2.8f);
    }

    #endregion
}
