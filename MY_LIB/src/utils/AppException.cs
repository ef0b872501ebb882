/*
 * Defines an exception that carries a reason, a context and additional info as separate strings
 * and formats them into one multi-line message. Constructors that wrap another exception take its
 * reason from an AppException, or its Message otherwise, while the context always comes from the
 * caller.
 */
using System;

namespace MY_LIB.utils
{

    public class AppException:Exception
    {

        private string mstrReason;
        private string mstrContext;
        private string mstrInfo;

        /// <summary>
        /// The base Exception is built without a message, so Message does not return the reason;
        /// getMessage assembles the text.
        /// </summary>
        public AppException(string strReason)
        {
            mstrReason = null;
            mstrContext = null;
            mstrInfo = null;
            setReason(strReason);
        }

        public AppException(string strReason, string strContext)
        {
            mstrReason = null;
            mstrContext = null;
            mstrInfo = null;
            setContext(strContext);
            setReason(strReason);
        }

        public AppException(string strReason, string strContext, string strInfo)
        {
            mstrReason = null;
            mstrContext = null;
            mstrInfo = null;
            setContext(strContext);
            setInfo(strInfo);
            setReason(strReason);
        }

        /// <summary>
        /// From an AppException both the reason and the info are carried over; the three-argument
        /// form below takes the info from its caller instead.
        /// </summary>
        public AppException(System.Exception e, string strContext)
        {
            mstrReason = null;
            mstrContext = null;
            mstrInfo = null;
            setContext(strContext);
            if (e is AppException)
            {
                setReason(((AppException)e).getReason());
                setInfo(((AppException)e).getInfo());
            }
            else
            {
                setReason(e.Message);
            }
        }

        public AppException(System.Exception e, string strContext, string strInfo)
        {
            mstrReason = null;
            mstrContext = null;
            mstrInfo = null;
            setContext(strContext);
            setInfo(strInfo);
            if (e is AppException)
            {
                setReason(((AppException)e).getReason());
            }
            else
            {
                setReason(e.Message);
            }
        }

        public string getLocalizedMessage()
        {
            return mstrReason;
        }

        public string getMessage()
        {
            // Empty or null parts are left out: reason "x", context "c" and no info give "x", a
            // line break and "Context: c".
            string strM = mstrReason;
            if ((mstrContext != null) && (mstrContext.Length > 0))
            {
                strM = strM + "\r\nContext: " + mstrContext;
            }
            if ((mstrInfo != null) && (mstrInfo.Length > 0))
            {
                strM = strM + "\r\nAdditional info: " + mstrInfo;
            }
            return strM;
        }

        /// <summary>
        /// Being lowercase, this does not override ToString, so standard string conversion of the
        /// exception does not use it.
        /// </summary>
        public string toString()
        {
            return getMessage();
        }

        public string getContext()
        {
            return mstrContext;
        }

        public void setContext(string mstrContext)
        {
            this.mstrContext = mstrContext;
        }

        public string getInfo()
        {
            return mstrInfo;
        }

        public void setInfo(string mstrInfo)
        {
            this.mstrInfo = mstrInfo;
        }

        public string getReason()
        {
            return mstrReason;
        }

        public void setReason(string strReason)
        {
            // A null reason is replaced with fixed text, so the reason is never null; other
            // reasons are trimmed.
            if (strReason == null)
            {
                mstrReason = "Null pointer exception";
            }
            else
            {
                mstrReason = strReason.Trim();
            }
        }
    }
}
