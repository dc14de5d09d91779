/*
 * A shop worker that alternates between staffing a till and recharging, driven by flags checked in
 * each Update. At Start it finds every CashierSpot and ChargingPoint. It then claims the first
 * till that is free, purchased and repaired, and walks there with its NavMeshAgent. While it holds
 * a job its energy drains and its colour fades from _startColor towards _endColor. When energy
 * falls to 0.1 it rests: it releases the till, claims the first free charger, and refills once it
 * is within one unit of that charger.
 */
using UnityEngine;
using UnityEngine.AI;

public class Worker : MonoBehaviour
{



    #region shaderColors

    int maxEnergy = 100;
    [SerializeField] float _energy = 100.0f;

    [SerializeField] Color _startColor = Color.white;
    [SerializeField] Color _endColor = Color.white;
    [SerializeField] Color _currentColor = Color.white;
    #endregion

    NavMeshAgent _navMeshAgent;

    [SerializeField] Renderer _renderer;

    [SerializeField] CashierSpot[] _tills;
    [SerializeField] ChargingPoint[] _points;

    [SerializeField] bool _hasJob;
    [SerializeField] bool _resting;
    [SerializeField] bool _charging;

    [SerializeField] CashierSpot _job;
    [SerializeField] ChargingPoint _point;





    
    // Start is called before the first frame update
    void Start()
    {
        _renderer = GetComponent<Renderer>();
        _renderer.material.SetColor("_myColor", _startColor);

        _tills = FindObjectsOfType<CashierSpot>();
        _points = FindObjectsOfType<ChargingPoint>();

        _navMeshAgent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateEnergy();

        if (!_hasJob && !_resting && !_charging) {
            Debug.Log("Finding Job");
            FindJob();
        }
        else if (_resting && _hasJob) {

            Debug.Log("Remove Job");
            // The till is released first; only once _hasJob is false does the next frame take the
            // charging branch.
            RemoveJob();
        }

        else if (_resting && !_hasJob) {
            Debug.Log("Set Charging Destination" + _resting);
            SetCharging();
        }
        else if (_charging && !_resting && _point.InCharger(transform.position)) {

            Debug.Log("Charging"+ _charging);
            if (_energy < maxEnergy) {
                // At 0.025 per frame, refilling from 0.1 to 100 takes about 4,000 frames, while
                // draining at 0.03 per frame takes about 3,330.
                _energy += 0.025f ;
            }
            else{
                // Leaving _charging false makes the next frame look for a job; the charger is freed.
                _charging = false;
                _point.RemoveWorker();
            }
        }

    }

    void UpdateEnergy() {

        if (_energy > 0.1f && _hasJob ) {
            _energy -= 0.03f;
            // _energy / maxEnergy runs from 1 down to 0, so a full worker shows _startColor, one
            // at 50 energy is halfway, and a drained one nears _endColor.
            _currentColor = Color.Lerp(_endColor, _startColor, _energy / maxEnergy);
            _renderer.sharedMaterial.SetColor("_myColor", _currentColor);
        }
        else if (_energy <= 0.1f && _hasJob) {
            _resting = true;
        }




    }

    void FindJob() {
        
        foreach (CashierSpot till in _tills) {

            // FindObjectsOfType<CashierSpot> also returns ChargingPoint objects, since they derive
            // from CashierSpot; the type string check is what separates tills from them here.
            if (till.CheckWorker == null && till.type == "till" && till.Purchased && till.Repaired) {
                _job = till;
                _hasJob = true;
                _navMeshAgent.SetDestination(till.transform.position);
                _job.SetWorker(this);
                return;
            }
        }
    }

    void RemoveJob () {

        _job.RemoveWorker();
        _hasJob = false;
        _job = null;
        return;
    }

    void SetCharging() {
        foreach (ChargingPoint point in _points) {
            // If every charger is taken, the worker stays resting and tries again next frame.
            if (point.CheckWorker == null) {
                _point = point;
                _charging = true;
                _resting = false;
                _navMeshAgent.SetDestination(_point.transform.position);
                _point.SetWorker(this);
                return;
            }
        }
    }
}
