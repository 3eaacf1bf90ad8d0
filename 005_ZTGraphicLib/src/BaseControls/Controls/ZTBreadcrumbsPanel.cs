using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ZTGraphicLib.GraphicsObjects;
using ZTGraphicLib.Controls;

namespace ZTGraphicLib.BaseControls.Controls
{
    public class ZTBreadcrumbsPanel : ZTUserControlBase
    {
        #region Variables        
        private System.ComponentModel.IContainer components;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Methods
        private void InitializeComponent() {
            base.SuspendLayout();
            // 
            // BreadcrumbsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ZTBreadcrumbsPanel";
            this.ResumeLayout(false);

        }
        public  ZTBreadcrumbsPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds all markers each call; steps with index below _currentStep use the selected
        /// image, so a current step of 0 shows none selected.
        /// </summary>
        public void ShowBreadcrumbs(int _currentStep, int _numberOfSteps)
        {
            // Clearing first keeps repeated calls from stacking old markers, and the old markers
            // are disposed.
            Control[] markers = new Control[this.Controls.Count];
            this.Controls.CopyTo(markers, 0);
            this.Controls.Clear();
            foreach (Control marker in markers)
                marker.Dispose();
            for (int i = 0; i < _numberOfSteps; i++)
            {
                ZTControl box = new ZTControl();
                if (_currentStep > i)
                {
                    box.Image = ZTStoredImage.breadcrumb_selected;
                    box.Size = GraphicsObjects.FormFactor.GetImage(ZTStoredImage.breadcrumb_selected).Size;
                }
                else
                {
                    box.Image = ZTStoredImage.breadcrumb_not_selected;
                    box.Size = GraphicsObjects.FormFactor.GetImage(ZTStoredImage.breadcrumb_not_selected).Size;
                }
                // Position uses this box's width for every slot, so mixed image widths would
                // misalign the row.
                box.Location = this.GetBreadcrumbLocation(box.Width, i, _numberOfSteps);
                this.Controls.Add(box);

                box.Transparent = true;
            }
        }
        /// <summary>
        /// Get Centered breadcrumb location 
        /// </summary>
        /// <param name="_breadcrumbWidth">Width of the stored Breadcrumb image </param>
        /// <returns>The location Point for the control</returns>
        private Point GetBreadcrumbLocation(int _breadcrumbWidth, int _breadcrumbIndex, int _numberOfSteps)
        {
            // Centers the row: a Width of 300, 5 steps and a 20-pixel marker give (300-100)/2 =
            // 100. If the row is wider than the panel, the offset is negative and both ends are
            // clipped alike.
            int startX = (Width - _numberOfSteps * _breadcrumbWidth) / 2;
            return new Point(startX + _breadcrumbIndex * _breadcrumbWidth, 0);
        }
        #endregion
    }
}
