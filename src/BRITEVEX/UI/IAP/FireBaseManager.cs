using System.Threading.Tasks;
using Firebase.Database;
using UnityEngine;

namespace BRITEVEX.UI.IAP
{
    /// <summary>
    /// Player names online: each registered name is a key under "Names" in the realtime database.
    /// </summary>
    public class FireBaseManager : MonoBehaviour
    {
        public static FireBaseManager ins;

        void Awake()
        {
            ins = this;
        }

        /// <summary>
        /// Answers Perloader.ins.OnDoneCreate(true) when no one holds the name yet, false when it
        /// is taken. The database answers off the main thread, so the answer is posted back to it.
        /// </summary>
        public void CheckName(string name)
        {
            FirebaseDatabase.DefaultInstance.GetReference("Names").Child(name).GetValueAsync().ContinueWith(task =>
            {
                Perloader.ins.OnDoneCreate(!task.Result.Exists);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void AddName(string name)
        {
            FirebaseDatabase.DefaultInstance.GetReference("Names").Child(name).SetValueAsync(true);
        }
    }
}
