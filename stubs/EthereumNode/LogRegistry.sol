// SPDX-License-Identifier: MIT
// Stand-in for the log registry contract that 004 BlockchainPublisher publishes to, whose source is not in the
// repository: written from the ABI that BlockchainPublisher.cs holds (submitLog, logs, getLogCount,
// checkFilePublished, the LogSubmitted and VerificationResult events). The real contract has Chainlink check each
// log; that can't be had here, so a log stays PENDING until the deployer sets its outcome with verify().
pragma solidity ^0.8.0;

contract LogRegistry {
    struct Log {
        address logger;
        string cid;
        bytes32 cidHash;
        bytes32 expectedLastHash;
        bytes32 actualLastHash;
        uint256 timestamp;
        uint8 dataType; // 0 DATA, 1 ALARM
        uint8 status;   // 0 PENDING, 1 VERIFIED, 2 INVALID
    }

    Log[] public logs;
    mapping(bytes32 => bool) private published;
    address private owner;

    event LogSubmitted(uint256 indexed logId, string cid, bytes32 expectedHash, address indexed logger);
    event VerificationResult(uint256 indexed logId, uint8 status, bytes32 actualHash);

    constructor() {
        owner = msg.sender;
    }

    function submitLog(string calldata _cid, string calldata _expectedLastHash, uint8 _dataType) external returns (uint256) {
        bytes32 cidHash = keccak256(bytes(_cid));
        bytes32 expected = parseHash(_expectedLastHash);
        logs.push(Log(msg.sender, _cid, cidHash, expected, bytes32(0), block.timestamp, _dataType, 0));
        published[cidHash] = true;
        uint256 logId = logs.length - 1;
        emit LogSubmitted(logId, _cid, expected, msg.sender);
        return logId;
    }

    function checkFilePublished(string calldata _cid) external view returns (bool) {
        return published[keccak256(bytes(_cid))];
    }

    function getLogCount() external view returns (uint256) {
        return logs.length;
    }

    // The verifier's part: the chain head hash found in the published file, compared with the expected one.
    function verify(uint256 _logId, bytes32 _actualLastHash) external {
        require(msg.sender == owner, "only the deployer verifies");
        Log storage log = logs[_logId];
        log.actualLastHash = _actualLastHash;
        log.status = _actualLastHash == log.expectedLastHash ? 1 : 2;
        emit VerificationResult(_logId, log.status, _actualLastHash);
    }

    // "0x" and 64 hex digits, as ChainFile writes its hashes.
    function parseHash(string calldata _hash) private pure returns (bytes32 result) {
        bytes calldata b = bytes(_hash);
        require(b.length == 66 && b[0] == "0" && b[1] == "x", "hash must be 0x and 64 hex digits");
        for (uint256 i = 2; i < 66; i++) {
            uint8 c = uint8(b[i]);
            uint8 digit;
            if (c >= 48 && c <= 57) digit = c - 48;
            else if (c >= 97 && c <= 102) digit = c - 87;
            else if (c >= 65 && c <= 70) digit = c - 55;
            else revert("hash must be 0x and 64 hex digits");
            result = (result << 4) | bytes32(uint256(digit));
        }
    }
}
