/*
 * Respawns enemies. Each frame it polls the death flags on the Bear, Chicken and Chicken1
 * instances. For each flag that is set, it instantiates that prefab again, parents it to a random
 * one of the first four spawn points and puts it at that point's local origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class EnermyPool : MonoBehaviour
    {
        public static EnermyPool instance;
        public List<Transform> pos = new List<Transform>();
        public GameObject ChickenPrefabs;
        public GameObject Chicken1Prefabs;
        public GameObject BearPrefabs;
        private void Awake()
        {
            instance = this;
        }

        void Update()
        {
            if (Bear.instance.IsBearDie)
            {
                // Invoke defers the spawn method by name. A spawn is scheduled on every frame in
                // which the flag reads true, so the number of copies depends on how long the flag
                // stays set.
                Invoke("CreatBear", 0);
            }
            if (Chicken.instance.IsChickenDie)
            {
                Invoke("CreatChicken", 0);
            }
            if (Chicken1.instance.IsChickenDie)
            {
                Invoke("CreatChicken1", 0);
            }

        }

        public void CreatBear()
        {
            // Random.Range with int arguments excludes the maximum, so index runs from 0 to 3 and
            // pos must hold at least four transforms.
            int index = Random.Range(0, 4);
            GameObject _bear = Instantiate(BearPrefabs, BearPrefabs.transform.position, BearPrefabs.transform.rotation);
            _bear.transform.SetParent(pos[index]);
            // Zeroing localPosition after SetParent puts the enemy exactly on the spawn point; the
            // prefab position passed to Instantiate only holds until this line.
            _bear.transform.localPosition = Vector3.zero;
        }
        public void CreatChicken()
        {
            int index = Random.Range(0, 4);
            GameObject _chicken = Instantiate(ChickenPrefabs, ChickenPrefabs.transform.position, ChickenPrefabs.transform.rotation);
            _chicken.transform.SetParent(pos[index]);
            _chicken.transform.localPosition = Vector3.zero;
        }
        public void CreatChicken1()
        {
            int index = Random.Range(0, 4);
            GameObject _chicken1 = Instantiate(Chicken1Prefabs, Chicken1Prefabs.transform.position, Chicken1Prefabs.transform.rotation);
            _chicken1.transform.SetParent(pos[index]);
            _chicken1.transform.localPosition = Vector3.zero;
        }
        public void Creatbear()
        {

        }
    }
}
