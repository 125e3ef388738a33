/*
 * Walks a control tree depth-first, recursing into each control's children. Each control whose
 * full type name contains the iWebTools namespace is added to the result list and given the
 * supplied Driver.
 */
using QUADANIX.iWebTools;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Web.UI;

namespace SelviVo
{
    public class SetDriver
    {
        public void SetDriverForiWebTools(ControlCollection controlCollection, List<Control> resultCollection, IDriverWeb Driver)
        {
            foreach (Control control in controlCollection)
            {
                // The match is a string test on the type name, and the control is added before the
                // cast. A control that fails the cast therefore stays in the list, and the empty
                // catch hides the error.
                if (control.GetType().ToString().Contains("QUADANIX.iWebTools"))
                {
                    try
                    {
                        resultCollection.Add(control);
                        ((IWebTool)control).Driver = Driver;
                    }
                    catch { }
                }
                // Recursion runs for every control with children, whether or not the control
                // itself matched.
                if (control.HasControls())
                {
                    SetDriverForiWebTools(control.Controls, resultCollection, Driver);
                }
            }
        }
    }
}
