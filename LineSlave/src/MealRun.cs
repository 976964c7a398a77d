/*
 * Polls the line API every 500 ms and mirrors its run data as cards: a meal card per tank group,
 * then tank cards and tower cards in the top panel, and branch cards in the lower panel. Cards are
 * built once and then updated in place by index, so the top panel's order must stay groups, tanks,
 * towers. A lost connection or any exception clears mHasInit, and the next connected tick disposes
 * every card and rebuilds. Clicking a tank card opens a modal dialog with the latest branch list.
 */
using LineData.Models;
using LineModel;
using LineSlave.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LineSlave.UI
{
    public partial class MealRun : UserControl
    {
        Timer mTimer;
        bool mHasInit = false;
        List<TankModel> mTankList;
        List<BranchModel> mBranchList;
        List<TowerModel> mTowerList;
        List<TankGroupModel> mTankGroup;
        public MealRun()
        {
            InitializeComponent();
            // Drops the designer's sample cards, because each tick indexes the panels from zero
            // and expects only cards it added itself.
            vTop.Controls.Clear();
            vBranch.Controls.Clear();
        }

        #region 重载方法

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Sets WS_EX_COMPOSITED so the control and its children paint double-buffered,
                // which cuts flicker while many cards redraw.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #endregion

        private void MealRun_Load(object sender, EventArgs e)
        {
            // A Windows Forms timer raises Tick on the UI thread, so the handler may touch the
            // panels directly.
            mTimer = new Timer();
            mTimer.Tick += MTimer_Tick;
            mTimer.Interval = 500;
            mTimer.Start();
            // Stopping the timer on dispose keeps later ticks from reaching panels that are gone.
            Disposed += MealRun_Disposed;
        }

        private void MealRun_Disposed(object sender, EventArgs e)
        {
            mTimer.Stop();
        }

        private void MTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!ApiManager.IsConnected)
                {
                    clearCards();
                    mHasInit = false;
                    return;
                }
                // First tick, or first tick after a failure, starts from empty panels so the cards
                // are rebuilt in order.
                if (!mHasInit)
                {
                    clearCards();
                }
                var info = LineApi.GetRun();
                mTankGroup = info.TankGroup;
                mTankList = info.TankList;
                mBranchList = info.BranchList;
                mTowerList = info.TowerList;
                for (int i = 0; i < mTankGroup.Count; i++)
                {
                    if (!mHasInit)
                    {
                        vTop.Controls.Add(new MealCard());
                    }
                    (vTop.Controls[i] as MealCard).UpdateView(mTankGroup[i].Id);
                }
                // Tank cards follow the meal cards; with 2 groups and 3 tanks, tanks sit at
                // indexes 2 to 4 and the first tower at 5.
                for (int i = 0; i < mTankList.Count; i++)
                {
                    if (!mHasInit)
                    {
                        TankCard card = new TankCard();
                        card.OpenFunc += Item_OpenFunc;
                        vTop.Controls.Add(card);
                    }
                    (vTop.Controls[i + mTankGroup.Count] as TankCard).UpdateView(mTankList[i]);
                }
                for (int i = 0; i < mTowerList.Count; i++)
                {
                    if (!mHasInit)
                    {
                        vTop.Controls.Add(new TowerCard());
                    }
                    (vTop.Controls[i + mTankList.Count + mTankGroup.Count] as TowerCard).UpdateView(mTowerList[i]);
                }
                for (int i = 0; i < mBranchList.Count; i++)
                {
                    if (!mHasInit)
                    {
                        vBranch.Controls.Add(new BranchCard());
                    }
                    (vBranch.Controls[i] as BranchCard).UpdateView(mBranchList[i]);
                }
                // This is set only after all four blocks succeed, and only while no card is left
                // over from a longer list; otherwise the next tick rebuilds.
                mHasInit = vTop.Controls.Count == mTankGroup.Count + mTankList.Count + mTowerList.Count && vBranch.Controls.Count == mBranchList.Count;
            }
            catch (Exception)
            {
                // The next tick then clears and rebuilds all cards, for example after an index or
                // cast mismatch.
                mHasInit = false;
            }
        }
        private void Item_OpenFunc(TankModel tank)
        {
            using TankFunc func = new TankFunc(tank, mBranchList);
            func.ShowDialog();
        }

        /// <summary>
        /// Clear does not dispose what it removes, so each card is disposed, which also takes it
        /// out of its panel.
        /// </summary>
        private void clearCards()
        {
            foreach (Control panel in new Control[] { vTop, vBranch })
            {
                while (panel.Controls.Count > 0)
                {
                    panel.Controls[0].Dispose();
                }
            }
        }

        private void clearTanks()
        {
            vTop.Controls.Clear();
            vTop.Controls.Add(vMeal);
        }
    }
}
