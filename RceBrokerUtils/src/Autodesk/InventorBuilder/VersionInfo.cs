namespace Autodesk.InventorBuilder
{
    internal static class VersionInfo
    {
        /// <summary>
        /// Kept as text in four dot-separated parts; code needing a System.Version or numeric parts
        /// must parse it.
        /// </summary>
        public const string AssemblyVersion = "31.0.19200.0000";

        /// <summary>
        /// Both product values are strings, not integers, so comparing or doing arithmetic on them
        /// needs a parse first.
        /// </summary>
        public const string ProductVersionYear = "2027";
        public const string ProductVersionNumberMajor = "31";

        /// <summary>
        /// Each notice in this run shows a range whose closing year is repeated as its own literal,
        /// so changing that year means editing every constant.
        /// </summary>
        public const string CopyRightFrom1996 = "Copyright © 1996-2026 Autodesk, Inc.";
        public const string CopyRightFrom1997 = "Copyright © 1997-2026 Autodesk, Inc.";
        public const string CopyRightFrom1998 = "Copyright © 1998-2026 Autodesk, Inc.";
        public const string CopyRightFrom1999 = "Copyright © 1999-2026 Autodesk, Inc.";
        public const string CopyRightFrom2000 = "Copyright © 2000-2026 Autodesk, Inc.";
        public const string CopyRightFrom2001 = "Copyright © 2001-2026 Autodesk, Inc.";
        public const string CopyRightFrom2002 = "Copyright © 2002-2026 Autodesk, Inc.";
        public const string CopyRightFrom2003 = "Copyright © 2003-2026 Autodesk, Inc.";
        public const string CopyRightFrom2004 = "Copyright © 2004-2026 Autodesk, Inc.";
        public const string CopyRightFrom2005 = "Copyright © 2005-2026 Autodesk, Inc.";
        public const string CopyRightFrom2006 = "Copyright © 2006-2026 Autodesk, Inc.";
        public const string CopyRightFrom2007 = "Copyright © 2007-2026 Autodesk, Inc.";
        public const string CopyRightFrom2008 = "Copyright © 2008-2026 Autodesk, Inc.";
        public const string CopyRightFrom2009 = "Copyright © 2009-2026 Autodesk, Inc.";
        public const string CopyRightFrom2010 = "Copyright © 2010-2026 Autodesk, Inc.";
        public const string CopyRightFrom2011 = "Copyright © 2011-2026 Autodesk, Inc.";
        public const string CopyRightFrom2012 = "Copyright © 2012-2026 Autodesk, Inc.";
        public const string CopyRightFrom2013 = "Copyright © 2013-2026 Autodesk, Inc.";
        public const string CopyRightFrom2014 = "Copyright © 2014-2026 Autodesk, Inc.";
        public const string CopyRightFrom2015 = "Copyright © 2015-2026 Autodesk, Inc.";
        public const string CopyRightFrom2016 = "Copyright © 2016-2026 Autodesk, Inc.";
        public const string CopyRightFrom2017 = "Copyright © 2017-2026 Autodesk, Inc.";
        /// <summary>
        /// From here to the end, each notice shows a single year and no range, so these members all
        /// hold identical text.
        /// </summary>
        public const string CopyRightFrom2018 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2019 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2020 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2021 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2022 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2023 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2024 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2025 = "Copyright © 2026 Autodesk, Inc.";
        public const string CopyRightFrom2026 = "Copyright © 2026 Autodesk, Inc.";
    }
}
