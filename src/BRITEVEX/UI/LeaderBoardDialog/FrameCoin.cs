/*
 * Gold leaderboard panel. It reads the list at the "Gold" node of the Firebase Realtime Database
 * through a transaction and builds a CoinLeaderBoardContainer from each entry's name and score. It
 * then sorts the list and shows up to 30 rows in an EnhancedScroller, acting as that scroller's
 * delegate. Loading starts in Start if the device has a network connection, or on a later Show if
 * it did not; the loaded flag limits this to one request. A loading panel stays up until the
 * continuation opens the scroller.
 */
using Firebase.Database;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CI.QuickSave;
using EnhancedUI.EnhancedScroller;
using UnityEngine.Events;
namespace BRITEVEX.UI.LeaderBoardDialog
{
    public class FrameCoin : MonoBehaviour, IEnhancedScrollerDelegate
    {
        private List<CoinLeaderBoardContainer> _data;

        public EnhancedScroller myScroller;
        public LeaderBoardCoinCellView leaderboardCoinCellViewPrefabs;
        [SerializeField]
        GameObject panelLoading;
        [SerializeField]
        GameObject textNeedInternet;
        /// <summary>
        /// Set as soon as a request starts, whether or not it succeeds, and never cleared.
        /// </summary>
        bool loaded;
        // Start is called before the first frame update
        void Start()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                GetListGold();
                panelLoading.SetActive(true);
                loaded = true;
            }
            else
            {
                textNeedInternet.gameObject.SetActive(true);
            }
        }
        public void Show()
        {
            if (!loaded&&Application.internetReachability != NetworkReachability.NotReachable)
            {
                GetListGold();
                panelLoading.SetActive(true);
                loaded = true;
                // Hides the no-internet message that Start may have shown.
                textNeedInternet.gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
        }
        void OpenScroller()
        {

            // The delegate is set only after data arrives, so the scroller asks for row counts and
            // views only once _data is filled.
            myScroller.Delegate = this;
            myScroller.ReloadData();
            panelLoading.SetActive(false);
        }
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // Rows are capped at 30: 45 entries show 30, and null data shows none.
            return _data == null ? 0 : Mathf.Min(30, _data.Count);
        }
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {

            return 100f;
        }
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {

            LeaderBoardCoinCellView cellView = scroller.GetCellView(leaderboardCoinCellViewPrefabs) as LeaderBoardCoinCellView;

            // dataIndex stays below GetNumberOfCells, so it is always within _data.
            cellView.SetData(dataIndex, _data[dataIndex]);
            return cellView;
        }
        public void GetListGold()
        {
            Debug.Log("test leaderboard");
            _data = new List<CoinLeaderBoardContainer>();
            DatabaseReference reference = FirebaseDatabase.DefaultInstance
                    .GetReference("Gold");
            // The transaction is used to read the node: the handler returns the data as it
            // received it, wrapped in TransactionResult.Success.
            reference.RunTransaction(mutableData =>
            {
                // Only a List<object> value is read; a missing value or any other shape is treated
                // as an empty list.
                List<object> listGoldFirebase = mutableData.Value as List<object>;
                string name;
                int score;
                if (listGoldFirebase == null)
                {
                    listGoldFirebase = new List<object>();
                }
                // Firebase may run the handler more than once (first on cached data), so each run
                // refills the list from empty.
                _data.Clear();

                foreach (var child in listGoldFirebase)
                {
                    // Entries that are not name/score dictionaries, such as nulls, are skipped.
                    if (child is Dictionary<string, object>)
                    {
                        name = (string)((Dictionary<string, object>)child)["name"];
                        // The score goes through ToString before int.Parse, so numeric and string
                        // values are both accepted; a non-numeric value throws.
                        score = int.Parse((((Dictionary<string, object>)child)["score"]).ToString());

                        Debug.Log(score.ToString());
                        CoinLeaderBoardContainer data = new CoinLeaderBoardContainer(name, score);
                        _data.Add(data);
                    }

                }

                // Set the mutableData back to the task.
                return TransactionResult.Success(mutableData);

            }).ContinueWith((task) => {
                // The continuation runs on the synchronization context captured when GetListGold
                // was called, so the UI calls run on that context. On an error the exception is
                // only logged and the loading panel stays visible.
                if (task.Exception != null)
                {
                    Debug.Log(task.Exception.ToString() + '/' + task.Exception.Message);
                }
                else if (task.IsCompleted)
                {
                    // The order comes from CoinLeaderBoardContainer's own comparison.
                    _data.Sort();
                    OpenScroller();
                }
            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
