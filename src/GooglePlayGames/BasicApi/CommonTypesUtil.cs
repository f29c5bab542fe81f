/*
 * Classifies a ResponseStatus as success when its underlying integer value is positive, so zero
 * and negative statuses count as failures.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.OurUtils;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return (int)status > 0;
        }
    }
}
