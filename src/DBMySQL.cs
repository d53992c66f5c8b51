using System;
using System.Reflection;
using System.Windows;

namespace ZALRONIX
{
    public partial class DBMySQL
    {
    }
}
