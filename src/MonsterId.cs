/*
 * Numbers monster kinds from 0; BadDog follows Boss and gets 8.
 */
using UnityEngine;


	public enum MonsterId
	{
    瘦普通怪 = 0,
    胖普通怪 = 1,
    女普通怪 = 2,
    远程怪 = 3,
    爬行怪 = 4,
    小丑怪J = 5,
    小丑怪K = 6,
		Boss = 7
    , BadDog
	}
