/*
 * Returns the system number read by a new norreVel01 data object, given the caller's connection
 * text.
 */
using System; //[String][Exception]
using System.Collections.Generic; //[List]
using norreVel.DAT;

namespace norreVel.Biz
{
    public class norreVelBase01
    {

        public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
        {
            // A fresh instance is built per call, so no state carries between calls.
            norreVel01 norreVelDat01 = new norreVel01();

            return norreVelDat01.getSystemNo(tmpConnectionTxt);

        }

    }
}
