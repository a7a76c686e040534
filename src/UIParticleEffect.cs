/*
 * Plays a burst of icons that fly from a start point to a target on a UI canvas, then reports
 * completion. Start builds InstansCount hidden icons from _obj under ParentOfCurrency, and SetPos
 * fixes the start and end points. BoomToCollectCurrency starts one coroutine that waits, then
 * launches a FlyCoin per icon along a Bezier path through a mid-screen control point. After
 * waiting it calls callBack. _ani marks a run in progress, and icons that land are hidden, pooled
 * and reset to the start.
 */
using DG.Tweening;
using Movie.MyUtils;
using PFramework;
using PFramework.Extensions;
using PFramework.Page;
using Velrafen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIParticleEffect : MonoBehaviour
{
    #region Property
    [Header("资源路径")]
    public string ResPath;
    [Header("图集路径")]
    public string AtlasPath;
    [Header("父节点")]
    public Transform ParentOfCurrency;
    [Header("排序偏移")]
    public int SortOffset = 1;
    [Header("[Count Param]")]
    [Header("飞去目的地每个间隔的时间")]
    public float CoinFlyInteral = 0.01f;
    /// <summary>
    /// MaxIcon and MinIcon bound the clamp that turns the award count into _coinCount.
    /// </summary>
    [Header("最大数量")]
    public int MaxIcon;
    [Header("最小数量")]
    public int MinIcon;
    [Header("[Boomb Param]")]
    [Header("炸出范围")]
    public float Range;
    [Header("起点范围")]
    public float StartRange;
    [Header("炸出到范围的时间")]
    public float TimeToBoom;
    [Header("飞向目标出前停留的时间")]
    public float TimeToStop;
    [Header("飞去固定位置的时间")]
    public float TimeToCollect;
    [Header("起始位置")]
    public RectTransform StartRect;
    [Header("目标位置")]
    public RectTransform TargetRect;
    [Header("等待时间")]
    public float WaitTime;
    [Header("是否震动目标点")]
    public bool IsShake;
    [Header("震动曲线")]
    public AnimationCurve ShakeCur;
    [Header("震动时间")]
    public float ShakeTime;
    [Header("震动尺寸")]
    public float ShakeScale;
    [Header("期望产生的个数")]
    public int Count = 10;
    [Header("等待时间")]
    public Vector2 StartRangeArea = Vector2.one;
    [Header("控制点")]
    public int SegmentNum = 15;
    [Header("开始生成水果的数量")]
    public int InstansCount = 10;
    [Header("生成预制体")]
    public GameObject _obj;
    /// <summary>
    /// Holds icons that have finished a flight. CreateCurrencyObj reuses the first inactive entry
    /// before instantiating a new one.
    /// </summary>
    List<GameObject> pool = new List<GameObject>();

    public System.Action FirstFlyTargetHandler;

    /// <summary>
    /// Cleared at the start of each run, so only the first icon to land calls
    /// FirstFlyTargetHandler.
    /// </summary>
    private bool _isStartFlyTargetHandler;
    #endregion


    /// <summary>
    /// Playing is tracked by _ani, the running collect coroutine, so BoomToCollectCurrency ignores
    /// a call while a run is in flight.
    /// </summary>
    public bool IsPlaying { get { return _ani != null; } }

    private Vector3 _endPos;
    public Vector3 EndPos { get { return _endPos; } set { _endPos = value; } }

    private Coroutine _ani;
    private Transform _parentOfCurrency;
    private Vector3 _startPos;
    public Vector3 StartPos { get { return _startPos; } set { _startPos = value; } }

    /// <summary>
    /// The clamped award count. It scales timings only, not how many icons fly.
    /// </summary>
    private int _coinCount = 0;

    public System.Action callBack;

    public float TotalTime
    {
        get
        {
            // Example: WaitTime 0.5, TimeToBoom 0.3, TimeToStop 0.2, TimeToCollect 1 and
            // CoinFlyInteral 0.01 with 10 icons give 2.1 seconds.
            return WaitTime + TimeToBoom + TimeToStop + TimeToCollect + CoinFlyInteral * _coinCount;
        }
    }

    public float FlyTime
    {
        get
        {
            // With the same numbers this gives 1 + 0.01 × 10 = 1.1 seconds.
            return TimeToCollect + CoinFlyInteral * _coinCount;
        }
    }

    private DG.Tweening.Tweener _shakeTw;
    #region Unity Event

    private void Start()
    {
        LoadRes();
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        // Deactivating stops the coroutines, so the run is over.
        _ani = null;
    }

    private void OnDestroy()
    {
    }
    #endregion



    List<Transform> _currencyObj;
    /// <summary>
    /// Runs from Start, so SetPos with isWorld true must not be called earlier because _currencyObj
    /// would still be null.
    /// </summary>
    private async void LoadRes()
    {
        // pool is empty at startup, so each of these calls instantiates a new copy of _obj.
        _currencyObj = new List<Transform>();
        for (int i = 0; i < InstansCount; i++)
        {
            _currencyObj.Add(CreateCurrencyObj());
        }
    }

    public void BoomToCollectCurrency(int awardCount)
    {
        if (IsPlaying)
        {
            return;
        }
        // An empty ResPath disables the effect. ResPath is only tested for emptiness here.
        if (string.IsNullOrEmpty(ResPath))
        {
            return;
        }
        _isStartFlyTargetHandler = false;
        Count = awardCount;
        // Example: MinIcon 5 and MaxIcon 20 turn an award of 50 into 20 and an award of 2 into 5.
        _coinCount = Mathf.Clamp(Count, MinIcon, MaxIcon);
        // EndPos is passed by value, so a SetPos call during a run does not redirect icons already
        // in flight.
        _ani = StartCoroutine(_BoomToCollectCurrency(_coinCount, EndPos));
    }
    public void StopAni()
    {

        if (!IsPlaying)
        {
            return;
        }
        // Stopping all coroutines also halts each FlyCoin, and callBack is not invoked for a
        // stopped run.
        StopAllCoroutines();
        _ani = null;
        if (_parentOfCurrency != null)
            DestroyImmediate(_parentOfCurrency.gameObject);
    }



    /// <summary>
    /// The callback runs after the longest possible flight time, once every icon has landed.
    /// </summary>
    IEnumerator _BoomToCollectCurrency(int count, Vector3 to)
    {
        // A zero or negative WaitTime skips the wait, so the flight starts in the same frame.
        if (WaitTime > 0)
        {
            yield return new WaitForSeconds(WaitTime);
        }
        yield return StartCoroutine(FlyToPos(_currencyObj, to));

        callBack?.Invoke();
        _ani = null;
    }

    IEnumerator ExporeOut(List<Transform> currencyObj)
    {
        List<Vector3> toPos = new List<Vector3>();
        List<Vector3> fromPos = new List<Vector3>();
        foreach (Transform tform in currencyObj)
        {
            Vector3 radius = UnityEngine.Random.insideUnitCircle;
            Vector3 targetPosition = radius * Range;
            Vector3 startPosition = radius * StartRange;
            startPosition = new Vector3(startPosition.x * StartRangeArea.x, startPosition.y * StartRangeArea.y, startPosition.z);
            toPos.Add(targetPosition + tform.transform.position);
            fromPos.Add(startPosition + tform.transform.position);
        }
        float timer = 0;
        while (timer < TimeToBoom)
        {
            timer += Time.deltaTime;
            for (int i = 0; i < currencyObj.Count; i++)
            {

                var from = fromPos[i];
                var to = toPos[i];
                currencyObj[i].transform.position = Vector3.Lerp(currencyObj[i].transform.position, to, timer / TimeToBoom);
            }

            yield return null;
        }
    }

    IEnumerator FlyToPos(List<Transform> currencyObj, Vector3 to)
    {
        List<Vector3> fromPos = new List<Vector3>();
        foreach (Transform tform in currencyObj)
        {
            fromPos.Add(tform.transform.position);
        }
        for (int i = 0; i < currencyObj.Count; i++)
        {
            // The last argument spreads control points across the screen. With 10 icons, icon 3
            // gets 0.3 and bends through 30% of the screen width.
            StartCoroutine(FlyCoin(currencyObj[i], fromPos[i], to, TimeToCollect, (float)i / currencyObj.Count));
        }
        // Each coin adds a random delay of up to 0.7 seconds, so the wait covers it too.
        yield return new WaitForSeconds(_coinCount * CoinFlyInteral + TimeToCollect + 0.7f);
    }

    IEnumerator FlyCoin(Transform obj, Vector3 from, Vector3 to, float timeTotal, float step)
    {
        //最大高度
        Vector3 controlPoint = new Vector3(Screen.width * step, Screen.height / 2, 0);
        // The control point is built in screen pixels at mid height, then converted with the UI
        // camera so it is in the same world space as from and to.
        controlPoint = PageManager.Instance.UICamera.ScreenToWorldPoint(controlPoint);

        // The loop reads vecList[0] to vecList[SegmentNum - 1], so the list must hold at least
        // SegmentNum points.
        Vector3[] vecList = BezierUtils.GetBezierList(from, controlPoint, to, SegmentNum);
        // Example: TimeToCollect 1 with SegmentNum 15 gives about 0.067 seconds per segment.
        var segmentTime = timeTotal / (SegmentNum);
        int index = 0;

        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.7f));

        obj.gameObject.SetActive(true);

        // The sprite name comes from ScriptsName, which must be set before a run.
        obj.transform.Find("icon").GetComponent<Image>().sprite = AtlasManager.Instance.GetSprite(Type.UI, ScriptsName);
        obj.transform.Find("icon").GetComponent<Image>().SetNativeSize();
        // A single linear rotation tween spans the whole flight and ends at a random angle between
        // -180 and 180 degrees.
        obj.transform.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.Range(-180, 180)), timeTotal, RotateMode.Fast).SetEase(Ease.Linear);

        while (index < SegmentNum)
        {
            // Each segment is a separate linear move to the next point. Waiting segmentTime before
            // the next one chains them along the path.
            obj.transform.DOMove(vecList[index], segmentTime).SetEase(Ease.Linear);
            index++;
            yield return new WaitForSeconds(segmentTime);
        }

        if (!_isStartFlyTargetHandler)
        {
            FirstFlyTargetHandler?.Invoke();
            _isStartFlyTargetHandler = true;
        }

        obj.SetActive(false);
        pool.Add(obj.gameObject);

        // Restoring scale and moving back to StartPos readies the icon for the next run.
        obj.localScale = Vector3.one;
        obj.position = StartPos;
    }

    private Transform CreateCurrencyObj()
    {
        GameObject currency = null;
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i].activeSelf == false)
            {
                currency = pool[i];
                break;
            }
        }
        if (currency == null)
        {
            currency = GameObject.Instantiate(_obj);
        }
        currency.transform.SetParent(ParentOfCurrency.transform);
        currency.SetActive(true);
        currency.transform.localScale = Vector3.one;
        currency.transform.position = new Vector3(StartPos.x, StartPos.y, 0);
        // Zeroes the z of the anchored position while keeping x and y, so the icon lies on the
        // canvas plane.
        Vector3 pos = new Vector3(currency.transform.GetComponent<RectTransform>().anchoredPosition3D.x, currency.transform.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
        currency.transform.GetComponent<RectTransform>().anchoredPosition3D = pos;
        // New icons stay hidden until FlyCoin shows them after its random delay.
        currency.gameObject.SetActive(false);
        return currency.transform;
    }

    /// <summary>
    /// isWorld true uses the passed points; false reads both points from the set RectTransforms.
    /// Either way every icon is moved to the start.
    /// </summary>
    public void SetPos(Vector3 startPos, Vector3 endPos, bool isWorld = true)
    {
        if (isWorld)
        {
            StartPos = new Vector3(startPos.x, startPos.y, 0);
            EndPos = endPos;
        }
        else
        {
            StartPos = StartRect.position;
            EndPos = TargetRect.position;
        }
        for (int i = 0; i < _currencyObj.Count; i++)
        {
            _currencyObj[i].position = StartPos;

        }


    }

    string _Name;
    /// <summary>
    /// The sprite name passed to AtlasManager for every icon in a run.
    /// </summary>
    public string ScriptsName
    {
        get { return _Name; }
        set { _Name = value; }
    }
}
