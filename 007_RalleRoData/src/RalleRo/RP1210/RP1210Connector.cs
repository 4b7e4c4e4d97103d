/*
 * Declares a callback signature that takes a sender and plain EventArgs.
 */
using System;

namespace RalleRo.RP1210
{
    public delegate void RP1210DeviceClosedDelegate(object sender, EventArgs e);
}
